using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Kimchity.Helper
{
    /// <summary>
    /// Listens to an element's KeyDown and KeyUp and answers whether a key is held now.
    /// </summary>
    public class KeyHandler
    {
        private HashSet<Key> pressedKeys = new HashSet<Key>();

        public KeyHandler(UIElement target)
        {
            target.KeyDown += new KeyEventHandler(target_KeyDown);
            target.KeyUp += new KeyEventHandler(target_KeyUp);
        }

        public bool IsKeyPressed(Key key)
        {
            return pressedKeys.Contains(key);
        }

        private void target_KeyDown(object sender, KeyEventArgs e)
        {
            pressedKeys.Add(e.Key);
        }

        private void target_KeyUp(object sender, KeyEventArgs e)
        {
            pressedKeys.Remove(e.Key);
        }
    }
}
