/*
 * Makes Tab inside a PropertyGrid move to the next property row instead of leaving the control.
 * SetParent hooks the owning form's KeyDown with KeyPreview on, so the form sees the key before
 * the grid does. The handler flattens the visible rows with FindItems and selects the row after
 * the current one; after the last row it hands focus to the form's next control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace OliviaAddIn
{
    public class TabbedPropertyGrid : PropertyGrid
    {
        private Form parent;

        public TabbedPropertyGrid()
        {

        }

        /// <summary>
        /// Must be called with the hosting form before Tab handling works; parent is also used to
        /// move focus out of the grid.
        /// </summary>
        public void SetParent(Form form)
        {
            parent = form;
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }
            form.KeyPreview = true;
            form.KeyDown += new KeyEventHandler(Form_KeyDown);
        }

        void Form_KeyDown(object sender, KeyEventArgs e)
        {
            // The handler is form-wide, so it acts only when the grid has the focus.
            if (!this.ContainsFocus) return;
            if (e.KeyCode == Keys.Tab)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                GridItem currentItem = this.SelectedGridItem;
                if (currentItem == null) return;
                GridItem rootItem = currentItem;
                while (rootItem.GridItemType != GridItemType.Root)
                {
                    rootItem = rootItem.Parent;
                }
                List<GridItem> gridItems = new List<GridItem>();
                FindItems(rootItem, gridItems);
                // If a category row is selected it is not in the list, so IndexOf gives -1,
                // nextIndex becomes 0 and Tab goes to the first property.
                int currentIndex = gridItems.IndexOf(currentItem);
                int nextIndex = currentIndex + 1;
                // Past the last property, focus passes to the next control in the form's tab
                // order, back to the first after the last.
                if (nextIndex >= gridItems.Count)
                {
                    parent.SelectNextControl(this, true, true, true, true);
                    return;
                }
                this.SelectedGridItem = gridItems[nextIndex];
            }
        }

        /// <summary>
        /// Walks the rows depth-first in display order. Root and category rows are not added, but
        /// their children are. Property rows are added, followed by their children only while
        /// expanded. Array values are skipped.
        /// </summary>
        private void FindItems(GridItem item, List<GridItem> gridItems)
        {
            GridItem child;
            switch (item.GridItemType)
            {
                case GridItemType.Root:
                case GridItemType.Category:
                    foreach (object o in item.GridItems)
                    {
                        child = (GridItem)o;
                        FindItems(child, gridItems);
                    }
                    break;
                case GridItemType.Property:
                    gridItems.Add(item);
                    if (item.Expanded)
                    {
                        foreach (object o in item.GridItems)
                        {
                            child = (GridItem)o;
                            FindItems(child, gridItems);
                        }
                    }
                    break;
                case GridItemType.ArrayValue:
                default:
                    //Do nothing
                    break;
            }
        }
    }
}
