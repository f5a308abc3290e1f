/*
 * The studio's namespace, which Pause, ResultScreen, Upgrades and mainmenu import; they use none of
 * its members.
 */
namespace Obnodor
{
	static class Namespace
	{
	}
}
