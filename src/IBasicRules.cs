/*
 * Declares an internal contract requiring three settable integer stats: worth, productivity and
 * happiness.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;


namespace ManagerGame
{
    interface IBasicRules
    {
        int Worth { get; set; }
        int Productivity { get; set; }
        int Happiness { get; set; }
    }
}
