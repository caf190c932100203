// Stand-in for the Facebook SDK's Facebook.Unity namespace: the files only import it so far; none of its types is
// used yet.
namespace Facebook.Unity
{
}
