// Stands in for the UI suite's DevExpress.XtraEditors and DevExpress.XtraEditors.Controls types
// that the views and the maker's controls use: enums, editor buttons and lookup columns.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText
    {
        None,
        LeftCenter
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder
    }

    public enum ButtonPredefines
    {
        Glyph,
        Combo
    }

    public enum CheckStyles
    {
        Default,
        UserDefined
    }

    public enum SearchMode
    {
        AutoComplete,
        OnlyInPopup
    }

    /// <summary>A button of an editor; the lookup editor shows its drop-down arrow for it.</summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(IEnumerable<EditorButton> buttons)
        {
            foreach (var button in buttons)
            {
                Add(button);
            }
        }
    }

    /// <summary>A column of a lookup editor's drop-down list: the member shown and its width.</summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; set; }

        public int Width { get; set; } = 20;

        public bool Visible { get; set; } = true;
    }

    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
    }
}
