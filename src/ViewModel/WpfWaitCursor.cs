/*
 * Shows the wait cursor across the application from construction until Dispose, then restores
 * whatever override was active before, so a nested instance disposed first puts back the outer
 * wait cursor.
 */
using System;
using System.Windows.Input;

namespace FillBlank.ViewModel
{
    public class WpfWaitCursor : IDisposable
    {
        private Cursor m_oldCursor;

        public WpfWaitCursor()
        {
            m_oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = m_oldCursor;
        }
    }
}
