using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Nested Dispose-es konstrukcióban ideiglenes cursor váltásra
    /// </summary>
    public class StackedCursorOverride : IDisposable
    {
        private static readonly Stack<Cursor> CursorStack;

        static StackedCursorOverride()
        {
            CursorStack = new Stack<Cursor>();
        }

        /// <summary>
        /// Every instance must be disposed exactly once, in reverse order of creation, because the
        /// stack is shared and static.
        /// </summary>
        public StackedCursorOverride(Cursor cursor)
        {
            CursorStack.Push(cursor);
            Mouse.OverrideCursor = cursor;
        }

        /// <summary>
        /// Popping on an empty stack throws, so calling Dispose twice is an error.
        /// </summary>
        public void Dispose()
        {
            Cursor SelectedCursor = CursorStack.Pop();
            if (CursorStack.Count == 0)
            {
                // Cursor visszaállítása az alapértékre
                Mouse.OverrideCursor = null;
            }
            else if (CursorStack.Count > 0 && !CursorStack.Peek().Equals(SelectedCursor))
            {
                // Cursor visszaállítása az előző state-re 
                // DE csak változás esetén
                Mouse.OverrideCursor = CursorStack.Peek();
            }
        }
    }
}
