// Stand-in for the report program's WPF framework: the wait cursor while a long operation runs.
using System;
using System.Windows;
using System.Windows.Input;

namespace ReflectionStudio.Core.Helpers
{
    public class LongOperation : IDisposable
    {
        private FrameworkElement m_Owner;
        private Cursor m_OldCursor;

        public LongOperation(FrameworkElement owner, string message)
        {
            m_Owner = owner;
            m_OldCursor = owner.Cursor;
            owner.Cursor = Cursors.Wait;
        }

        public void Dispose()
        {
            m_Owner.Cursor = m_OldCursor;
        }
    }
}
