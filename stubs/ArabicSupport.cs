// Stand-in for the ArabicSupport library: MainMenu names its namespace and calls none of its members.
namespace ArabicSupport
{
}
