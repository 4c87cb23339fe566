// Stand-in for QFramework: two scripts import the namespace and use nothing from it.
// A namespace is seen from another assembly only through a type in it.
namespace QFramework { internal static class Namespace { } }
