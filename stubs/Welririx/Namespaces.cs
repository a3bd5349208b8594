// Stand-in for the vendor framework: namespaces that the module's files only name in using
// directives. Each holds one internal marker so that the namespace exists.
namespace Welririx.Core.Business { internal class NamespaceMarker { } }
namespace Welririx.Core.DataAccess { internal class NamespaceMarker { } }
namespace Welririx.Core.Logging { internal class NamespaceMarker { } }
namespace Welririx.Core.Data { internal class NamespaceMarker { } }
namespace Welririx.Core.WebServices.Extensions { internal class NamespaceMarker { } }
namespace Welririx.Core.Communication { internal class NamespaceMarker { } }
namespace Welririx.Core.Licensing { internal class NamespaceMarker { } }
namespace Welririx.Core.Security.Authentication { internal class NamespaceMarker { } }
namespace Welririx.Core.Security.Authorization { internal class NamespaceMarker { } }
namespace Welririx.UI { internal class NamespaceMarker { } }
namespace Welririx.UI.CRUD { internal class NamespaceMarker { } }
namespace Welririx.UI.Events { internal class NamespaceMarker { } }
namespace Welririx.UI.Web.Services { internal class NamespaceMarker { } }
namespace Welririx.UI.Web.Actions { internal class NamespaceMarker { } }
namespace Welririx.UI.Web.Authorization { internal class NamespaceMarker { } }
namespace Welririx.UI.Web.Communication.Messages { internal class NamespaceMarker { } }
namespace Welririx.Web { internal class NamespaceMarker { } }
namespace Welririx.Utility { internal class NamespaceMarker { } }
namespace Welririx.Internal.Core { internal class NamespaceMarker { } }
namespace Welririx.Security.Authentication { internal class NamespaceMarker { } }
namespace Welririx.Analytics.UsageStatistic { internal class NamespaceMarker { } }
