/*
 * The player character. Each update reads the arrow keys, Shift, Z and X, then moves within the
 * area above the ground, fires radial volleys, launches a bomb and keeps a graze circle centred on
 * itself. New shots and bombs are added both to ObjData's shot list and, through their sprites, to
 * the game canvas.
 */
using System;
using System.Windows.Input;
using Kimchity.Helper;

namespace Kimchity.Model
{
    public class MapoTofu :  Object
    {
        /// <summary>
        /// Frames between volleys of normal shots.
        /// </summary>
        private const int Interval = 15;

        public KeyHandler keyHandler;
        public Collision graze;
        public int zappaerInterval;
        public bool IsWithShift;

        public MapoTofu()
        {
            graze = new Collision();
            // The graze circle is 30 pixels, which reaches well beyond the hit radius of 6 set
            // below.
            graze.radius = 30;
            zappaerInterval = 0;
            radius = 6;
        }

        public override void Update()
        {
            // Equality means Shift must be the only modifier held, so Shift with Ctrl gives full
            // speed.
            IsWithShift = (Keyboard.Modifiers == ModifierKeys.Shift);

            bool isYMoved = true;
            bool isXMoved = true;

            // Up wins over Down, and Left over Right, when both are held. Speeds are 4, or 2.5
            // with Shift.
            if (Game.keyHandler.IsKeyPressed(Key.Up))
            {
                if (IsWithShift == true)
                {
                    vector.y = -2.5f;
                }
                else
                {
                    vector.y = -4;
                }
            }
            else if (keyHandler.IsKeyPressed(Key.Down))
            {
                if (IsWithShift == true)
                {
                    vector.y = 2.5f;
                }
                else
                {
                    vector.y = 4;
                }
            }
            else
            {
                vector.y = 0;
                isYMoved = false;
            }

            if (keyHandler.IsKeyPressed(Key.Left))
            {
                if (IsWithShift == true)
                {
                    vector.x = -2.5f;
                }
                else
                {
                    vector.x = -4;
                }
            }
            else if (keyHandler.IsKeyPressed(Key.Right))
            {
                if (IsWithShift == true)
                {
                    vector.x = 2.5f;
                }
                else
                {
                    vector.x = 4;
                }
            }
            else
            {
                isXMoved = false;
                vector.x = 0;
            }

            // Diagonal movement is scaled by 0.7, so 4 on each axis becomes 2.8, about 3.96
            // overall, close to straight-line speed.
            if (isYMoved == true)
            {
                if (isXMoved == true)
                {
                    vector.x = vector.x * 0.7;
                    vector.y = vector.y * 0.7;
                }
            }

            position.X += vector.x;
            position.Y += vector.y;

            // Position is clamped to the screen width and to the top edge of the ground, so the
            // player cannot enter the land strip.
            if (position.X < 0)
            {
                position.X = 0;
            }
            else if (position.X > Game.Instance.Width)
            {
                position.X = Game.Instance.Width;
            }
            if (position.Y < 0)
            {
                position.Y = 0;
            }
            else if (position.Y > Game.Instance.Height - Game.Instance.LandRect.Height)
            {
                    position.Y = Game.Instance.Height - Game.Instance.LandRect.Height;
            }

            //　ZAPPAER(通常弾)
            if (keyHandler.IsKeyPressed(Key.Z) && zappaerInterval == 0)
            {
                // The counter is set to 15 and decremented in the same update to 14, so holding Z
                // fires one volley every 15 updates.
                zappaerInterval = Interval;

                for (int i = 0; i < 8; i++)
                {
                    Bullet newbullet = new Bullet();

                    newbullet.position = position;
                    // Eight bullets at multiples of π/4 spread in every 45-degree direction from
                    // the player.
                    newbullet.radians = i * Math.PI / 4;

                    ObjData.Instance._bulletArray.Add(newbullet);

                    Sprite.Bullet bulletSprite = new Kimchity.Sprite.Bullet(newbullet);
                    newbullet.uielement = bulletSprite;

                    Game.Instance.GameObjectCanvas.Children.Add(newbullet.uielement);
                }

                Game.Instance.PlaySound(Game.SE.Bullet);
            }

            zappaerInterval--;
            if (zappaerInterval < 0)
            {
                zappaerInterval = 0;
            }

            //　ボマー
            if (Game.Instance.bomb == null && keyHandler.IsKeyPressed(Key.X))
            {
                Bomb newbomb = new Bomb();

                newbomb.position = position;

                ObjData.Instance._bulletArray.Add(newbomb);

                Sprite.Bomb bombSprite = new Kimchity.Sprite.Bomb(newbomb);
                newbomb.uielement = bombSprite;

                Game.Instance.GameObjectCanvas.Children.Add(newbomb.uielement);
                Game.Instance.bomb = newbomb;

                Game.Instance.PlaySound(Game.SE.Bomb);
            }
            
            //　弾幕スコア用
            graze.position.X = position.X;
            graze.position.Y = position.Y;
            
            OnMoved(this);
        }
    }
}
