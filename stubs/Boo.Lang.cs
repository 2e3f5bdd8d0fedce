// Stands in for the Boo.Lang runtime of the engine: the scripts import these namespaces and use
// nothing from them.
namespace Boo.Lang
{
}

namespace Boo.Lang.Runtime
{
}
