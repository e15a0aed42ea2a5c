/*
 * Game modes; the launcher picks a setting template for each of them.
 */
namespace GALDETRO.GamePlay
{
    public enum GameMode
    {
        Tutorial,
        Story,
        Endless,
        Test
    }
}
