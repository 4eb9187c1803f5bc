/*
 * Produces drag shadows for event dates by inheriting all drawing behaviour from the base builder.
 */
using System;
using Android.Views;
using Android.Graphics;
using Java.Lang;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Zenriria
{
	public class EventDateDragShadow : View.DragShadowBuilder
	{
        public EventDateDragShadow() : base() { }

        public EventDateDragShadow(View v) : base(v) { }

        /// <summary>
        /// Lets the runtime wrap an existing Java peer.
        /// </summary>
        public EventDateDragShadow(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
