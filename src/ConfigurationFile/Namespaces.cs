//Namespaces named only in using lines
namespace GIFT { }
namespace Common.Tools { }
namespace UnityTools { }
namespace Resource { }
namespace MountClasses { }
