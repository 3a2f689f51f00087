// Stands in for the UI suite's DevExpress.Utils types that the views and the maker's controls use:
// the boolean option, the horizontal alignment and the text appearance of an editor.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False
    }

    public enum HorzAlignment
    {
        Near,
        Center
    }

    /// <summary>
    /// Font and text options of an editor; the owning control applies them on Changed.
    /// </summary>
    public class EditorAppearance
    {
        private Font _font;

        public EditorAppearance()
        {
            TextOptions = new EditorTextOptions(this);
        }

        public event EventHandler Changed;

        public Font Font
        {
            get { return _font; }
            set { _font = value; OnChanged(); }
        }

        public EditorTextOptions TextOptions { get; }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class EditorTextOptions
    {
        private readonly EditorAppearance _owner;
        private HorzAlignment _hAlignment;

        internal EditorTextOptions(EditorAppearance owner)
        {
            _owner = owner;
        }

        public HorzAlignment HAlignment
        {
            get { return _hAlignment; }
            set { _hAlignment = value; _owner.OnChanged(); }
        }
    }
}
