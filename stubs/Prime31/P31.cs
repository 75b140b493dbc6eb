// Stand-in for Prime31's P31 namespace (empty: src/ only names it in unused using lines).
namespace P31
{
}
