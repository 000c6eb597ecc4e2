// Stand-in for the Boo runtime: the scripts import this namespace and use nothing in it.
namespace Boo.Lang
{
}
