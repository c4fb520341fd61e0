// Stands in for HOTween (tween library): the scripts only import its namespaces, so each just exists.
namespace Holoville.HOTween { internal class Marker { } }
namespace Holoville.HOTween.Core { internal class Marker { } }
namespace Holoville.HOTween.Core.Easing { internal class Marker { } }
namespace Holoville.HOTween.Plugins { internal class Marker { } }
namespace Holoville.HOTween.Utils { internal class Marker { } }
