// Stand-in of the Google Play Games plug-in (a sign-in service): only its namespace, which
// AchievementManager imports.
namespace GooglePlayGames
{
}
