/*
 * Adds designer verbs that move a StackPanelItem among its siblings in the parent's Controls
 * collection at design time. Each verb handler works out a target child index and passes it to
 * SetNewItemIndex, which changes the index inside a designer transaction with change
 * notifications. SelectParent then selects and repaints the parent. Previous and next moves skip
 * siblings that are not StackPanelItem controls, and they do nothing when no such sibling exists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;


namespace SYSALIN.Controls.Grid.Container {
    public class StackPanelItemDesigner : System.Windows.Forms.Design.ParentControlDesigner {
        #region Fields...
        private DesignerVerbCollection verbs;
        #endregion

        #region Constructor
        public StackPanelItemDesigner() : base() {
            this.verbs = new DesignerVerbCollection();

            DesignerVerb vMoveFirst = new DesignerVerb("Move first", this.OnMoveFirst_Click);
            DesignerVerb vMoveLast = new DesignerVerb("Move last", this.OnMoveLast_Click);
            DesignerVerb vMoveNext = new DesignerVerb("Move previous", this.OnMovePrevious_Click);
            DesignerVerb vMoveUp = new DesignerVerb("Move next", this.OnMoveNext_Click);
            // Verbs are added in menu order first, previous, next, last; each verb's label, not
            // its variable name, matches the handler it calls.
            this.verbs.Add(vMoveFirst);
            this.verbs.Add(vMoveNext);
            this.verbs.Add(vMoveUp);
            this.verbs.Add(vMoveLast);
        }
        #endregion

        #region Initialize
        public override void Initialize(System.ComponentModel.IComponent component) {
            base.Initialize(component);
        }
        #endregion -- Initialize --

        #region Properties
        /// <summary>
        /// Item is null when the designed control is not a StackPanelItem; every handler reads
        /// Item.Parent, so the item must be sited in a parent control.
        /// </summary>
        private StackPanelItem Item { get { return Control as StackPanelItem; } }

        public override System.ComponentModel.Design.DesignerVerbCollection Verbs {
            get { return this.verbs; }
        }

        #endregion -- Item --

        /// <summary>
        /// Scans the parent's controls in collection order and returns the child index of the first
        /// StackPanelItem above index, or -1 if there is none; with items at 0, 2 and 3 and index
        /// 0, it returns 2.
        /// </summary>
        private int FindNextIndex(int index) {
            foreach (Control ctrl in Item.Parent.Controls) {
                StackPanelItem item = ctrl as StackPanelItem;
                if (item != null) {
                    int i = item.Parent.Controls.GetChildIndex(item);
                    if (i > index) return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Walks down from index and returns the first StackPanelItem index below it, since the
        /// less-than test skips the item at index itself; with items at 0, 1 and 3 and index 3, it
        /// returns 1, and index 0 gives -1.
        /// </summary>
        private int FindPreviousIndex(int index) {
            for (int i = index; i >= 0; i--) {
                StackPanelItem item = Item.Parent.Controls[i] as StackPanelItem;
                if (item != null) {
                    int itemIndex = item.Parent.Controls.GetChildIndex(item);
                    if (itemIndex < index) return itemIndex;
                }
            }
            return -1;
        }

        #region Events...
        private void OnMoveFirst_Click(Object sender, EventArgs e) {
            SetNewItemIndex(0);
            SelectParent();
        }

        private void OnMoveLast_Click(Object sender, EventArgs e) {
            // Passes Count, one past the highest valid child index, as the target.
            SetNewItemIndex(Item.Parent.Controls.Count);
            SelectParent();
        }

        private void OnMovePrevious_Click(Object sender, EventArgs e) {
            int idx = Item.Parent.Controls.IndexOf(Item);
            int newIdx = FindPreviousIndex(idx);

            // A result of -1 means no StackPanelItem sibling comes before this one, so nothing is
            // moved or selected.
            if (newIdx > -1) {
                SetNewItemIndex(newIdx);
                SelectParent();
            }
        }

        private void OnMoveNext_Click(Object sender, EventArgs e) {
            int idx = Item.Parent.Controls.IndexOf(Item);
            int newIdx = FindNextIndex(idx);

            if (newIdx > -1) {
                SetNewItemIndex(newIdx);
                SelectParent();
            }
        }
        #endregion

        /// <summary>
        /// The transaction lets the designer undo the move as one step, and the changing and
        /// changed calls around SetChildIndex report the Controls property change so the new order
        /// is kept.
        /// </summary>
        private void SetNewItemIndex(int index) {
            IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
            IComponentChangeService changes = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            DesignerTransaction transaction = host.CreateTransaction("Move previous");

            changes.OnComponentChanging(Item.Parent, TypeDescriptor.GetProperties(Item.Parent)["Controls"]);
            Item.Parent.Controls.SetChildIndex(Item, index);
            changes.OnComponentChanged(Item.Parent, TypeDescriptor.GetProperties(Item.Parent)["Controls"], null, null);
            transaction.Commit();
        }

        private void SelectParent() {
            ISelectionService selectionService = (ISelectionService)GetService(typeof(ISelectionService));
            selectionService.SetSelectedComponents(new object[] { Item.Parent }, SelectionTypes.Click);
            Item.Parent.Refresh();
        }
    }
}
