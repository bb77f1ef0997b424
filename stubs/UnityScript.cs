// Plain stand-in for the UnityScript runtime's namespaces, which the scripts name in their using
// lines and use nothing from.
namespace Boo.Lang
{
}

namespace UnityScript.Lang
{
}
