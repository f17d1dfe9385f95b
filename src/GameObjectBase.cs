/*
 * Gives game objects a base class that carries one settable integer worth value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace ManagerGame
{
  public class GameObjectBase
  {
    public int Worth { get; set; }
  }
}
