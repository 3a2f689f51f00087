// Stand-in for the maker's grid view models (Garvanex.Views.Grids): the list a table view shows,
// its current item, the row item base and the binding list that is refilled in one go.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.Grids
{
    /// <summary>What a table view needs of its view model, whatever the item type.</summary>
    public interface IGridViewModel
    {
        IBindingList Items { get; }

        object Current { get; set; }
    }

    public class GridViewModel<T> : ChangeableViewModel, IGridViewModel
        where T : class
    {
        private T _current;

        public GridViewModel(BindingList<T> items)
        {
            Items = items;
            Items.ListChanged += Items_ListChanged;
        }

        public BindingList<T> Items { get; }

        /// <summary>The item of the focused row; a change raises StateChanged.</summary>
        public T Current
        {
            get { return _current; }
            set
            {
                if (SetProperty(ref _current, value))
                {
                    UpdateState();
                }
            }
        }

        IBindingList IGridViewModel.Items => Items;

        object IGridViewModel.Current
        {
            get { return Current; }
            set { Current = value as T; }
        }

        private void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            // An item that left the list is no longer current.
            if (_current != null && !Items.Contains(_current))
            {
                Current = null;
            }
        }
    }

    /// <summary>A row item with the view model's validation and state.</summary>
    public abstract class ValidatableGridItem : ChangeableViewModel
    {
        /// <param name="owner">The items here have no owner (null).</param>
        protected ValidatableGridItem(ChangeableViewModel owner)
        {
        }
    }
}

namespace Garvanex.Infrastructure.Bindings
{
    public class UiBindingList<T> : BindingList<T>
    {
        /// <summary>Replaces every item; the bound grids hear one Reset.</summary>
        public void Reset(IEnumerable<T> items)
        {
            var newItems = items.ToList();
            var raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                Clear();
                foreach (var item in newItems)
                {
                    Add(item);
                }
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }

            ResetBindings();
        }
    }
}
