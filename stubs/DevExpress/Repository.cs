// Stands in for the UI suite's DevExpress.XtraEditors.Repository: the "Properties" objects of the
// editors. Each holds the settings of one editor and raises PropertiesChanged, which the editor
// applies; between BeginInit and EndInit the notice waits until EndInit.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : ISupportInitialize
    {
        private int _initCount;

        public event EventHandler PropertiesChanged;

        /// <summary>Accepted; the height comes from the layout.</summary>
        public bool AutoHeight { get; set; } = true;

        public void BeginInit()
        {
            _initCount++;
        }

        public void EndInit()
        {
            if (_initCount > 0 && --_initCount == 0)
            {
                OnPropertiesChanged();
            }
        }

        protected internal void OnPropertiesChanged()
        {
            if (_initCount == 0)
            {
                PropertiesChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool _readOnly;
        private int _maxLength;
        private CharacterCasing _characterCasing = CharacterCasing.Normal;

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; OnPropertiesChanged(); }
        }

        /// <summary>0: no limit.</summary>
        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; OnPropertiesChanged(); }
        }

        public CharacterCasing CharacterCasing
        {
            get { return _characterCasing; }
            set { _characterCasing = value; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private ScrollBars _scrollBars = ScrollBars.Vertical;

        public ScrollBars ScrollBars
        {
            get { return _scrollBars; }
            set { _scrollBars = value; OnPropertiesChanged(); }
        }

        /// <summary>Accepted; the text is shown as it is.</summary>
        public DefaultBoolean AllowHtmlDraw { get; set; }

        /// <summary>Accepted; the height comes from the layout.</summary>
        public int LinesCount { get; set; }

        /// <summary>Accepted; the height comes from the layout.</summary>
        public int PreferredHeightLinesCount { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption;
        private bool _autoWidth;

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; OnPropertiesChanged(); }
        }

        public bool AutoWidth
        {
            get { return _autoWidth; }
            set { _autoWidth = value; OnPropertiesChanged(); }
        }

        /// <summary>Accepted; the check box is at the left, where the views align it (Near).</summary>
        public HorzAlignment GlyphAlignment { get; set; }

        /// <summary>Accepted; the standard check box is drawn.</summary>
        public CheckStyles CheckStyle { get; set; }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        private bool _showTitle;

        public RepositoryItemMarqueeProgressBar()
        {
            Appearance.Changed += (sender, e) => OnPropertiesChanged();
        }

        public EditorAppearance Appearance { get; } = new EditorAppearance();

        /// <summary>Whether the editor's Text is drawn over the bar.</summary>
        public bool ShowTitle
        {
            get { return _showTitle; }
            set { _showTitle = value; OnPropertiesChanged(); }
        }
    }

    /// <summary>
    /// Settings of a lookup editor: the rows (DataSource), the member shown in the edit box
    /// (DisplayMember), the member that is the editor's value (ValueMember) and the columns of the
    /// drop-down list.
    /// </summary>
    public class RepositoryItemLookUpEdit : RepositoryItem
    {
        private object _dataSource;
        private string _displayMember = string.Empty;
        private string _valueMember = string.Empty;
        private int _dropDownRows = 7;
        private int _popupWidth;
        private string _nullText = string.Empty;
        private string _notInListText;

        public RepositoryItemLookUpEdit()
        {
            Columns = new LookUpColumnInfoCollection();
            Buttons = new EditorButtonCollection();
        }

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; OnPropertiesChanged(); }
        }

        public string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        public LookUpColumnInfoCollection Columns { get; }

        public EditorButtonCollection Buttons { get; }

        /// <summary>Rows the drop-down list shows without scrolling.</summary>
        public int DropDownRows
        {
            get { return _dropDownRows; }
            set { _dropDownRows = value; OnPropertiesChanged(); }
        }

        /// <summary>Width of the drop-down list; it is never narrower than the editor.</summary>
        public int PopupWidth
        {
            get { return _popupWidth; }
            set { _popupWidth = value; OnPropertiesChanged(); }
        }

        /// <summary>Text shown while the editor has no value.</summary>
        public string NullText
        {
            get { return _nullText; }
            set { _nullText = value ?? string.Empty; OnPropertiesChanged(); }
        }

        /// <summary>Accepted; the list has no header.</summary>
        public bool ShowHeader { get; set; }

        /// <summary>Accepted; the list has no footer.</summary>
        public bool ShowFooter { get; set; }

        /// <summary>Accepted; the list has no lines.</summary>
        public bool ShowLines { get; set; }

        /// <summary>Accepted; a value is picked from the list.</summary>
        public SearchMode SearchMode { get; set; }

        /// <summary>Text shown while the value is in no row; null: NullText.</summary>
        internal string NotInListText
        {
            get { return _notInListText; }
            set { _notInListText = value; OnPropertiesChanged(); }
        }

        /// <summary>The editor that measures texts for BestFit.</summary>
        internal Control OwnerEdit { get; set; }

        /// <summary>Makes the editor load its rows from DataSource now.</summary>
        public void ForceInitialize()
        {
            OnPropertiesChanged();
        }

        /// <summary>Sets the width of each column to its widest text.</summary>
        public void BestFit()
        {
            var font = OwnerEdit.Font;
            foreach (var column in Columns)
            {
                int width = 0;
                foreach (var row in GetRows())
                {
                    width = Math.Max(width, TextRenderer.MeasureText(GetText(row, column.FieldName), font).Width);
                }
                column.Width = width + 8;
            }
        }

        internal IEnumerable GetRows()
        {
            return DataSource as IEnumerable ?? new object[0];
        }

        internal object GetValue(object row)
        {
            return GetMember(row, ValueMember);
        }

        internal string GetDisplayText(object row)
        {
            return GetText(row, DisplayMember);
        }

        /// <summary>The text of a row in the drop-down list: its columns.</summary>
        internal string GetListText(object row)
        {
            return string.Join("  ", Columns.Select(x => GetText(row, x.FieldName)));
        }

        private static string GetText(object row, string member)
        {
            return Convert.ToString(GetMember(row, member)) ?? string.Empty;
        }

        private static object GetMember(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member))
            {
                return row;
            }
            var property = TypeDescriptor.GetProperties(row).Find(member, true);
            return property?.GetValue(row);
        }
    }
}
