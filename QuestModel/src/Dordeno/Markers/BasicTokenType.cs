/*
 * Numbers the kinds of basic tokens; None is zero, so a default value means no token.
 */
namespace Dordeno.Markers
{
    public enum BasicTokenType
    {
        None = 0,
        BigPlayground = 1,
        BigWater = 2,
        Scottie = 3,
        Hill = 4,
        Obstacle = 5,
        Bridge = 6,
        Checkpoint = 7,
        Snail = 8,
        Feather = 9,
        Water = 10,
        Ice = 11
    }
}
