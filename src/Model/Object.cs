/*
 * Shared base for moving game objects: subclasses implement Update to change position, and OnMoved
 * notifies any Moved subscriber, such as a sprite, with the object as sender.
 */
using System;
using System.Windows;

namespace Kimchity.Model{

	public abstract class Object{
		public Point position;
		public Vector vector;
		public Point lastposition;

		public EventHandler Moved;
		public UIElement uielement;
			
		public double radius;
		public double width;
		public double height;
		public double indexX;
		public double indexY;
    
		public Object() {
			vector = new Vector();
		}

		public abstract void Update();

		protected void OnMoved(Object sender)
		{
			if(Moved!=null)
			{
				Moved(sender, new EventArgs());
			}		
		}
	}
}
