// Stands in for the UI suite's DevExpress.XtraEditors and DevExpress.XtraEditors.Controls types
// that the views and the maker's controls use: enums, editor buttons and lookup columns.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText
    {
        LeftCenter
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        NoBorder
    }

    public enum ButtonPredefines
    {
        Combo
    }

    public enum CheckStyles
    {
        Default,
        UserDefined
    }

    public enum SearchMode
    {
        OnlyInPopup
    }

    /// <summary>A button of an editor (the views add Combo ones): the lookup editor's drop-down arrow.</summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
        }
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

        public string FieldName { get; }

        public int Width { get; set; } = 20;

        /// <summary>No column is hidden here.</summary>
        public bool Visible { get; } = true;
    }

    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
    }
}
