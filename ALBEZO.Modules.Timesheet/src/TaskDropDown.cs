using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;
using ALBEZO.Controls.BaseGrid;
using ALBEZO.Modules.Timesheet.Properties;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// Represents a dropdown control for selecting a task, optionally allowing adding a new task,selecting task in a loaded task list.
    /// </summary>
    public partial class TaskDropDown : UserControl, ITaskDropDown
    {
        /// <summary>
        /// Enumerates the mouse states over the list box.
        /// </summary>
        private enum MouseHoverAt { Customer, Project, Task };

        /// <summary>
        /// Occurs when the selected task item in the list is changed.
        /// </summary>
        public event EventHandler<TaskItemChangedEventArgs> TaskItemChanged;

        /// <summary>
        /// Gets the favorite tasks.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<FavoriteTask> FavoriteTasks { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private ListBox ListBox { get { return _listBox; } }

        /// <summary>
        /// Column widths shared between drawing and hover hit-testing. Each drawn row rewrites
        /// them, so tooltips follow the layout of the last painted row.
        /// </summary>
        TaskItemWidth TaskItemWidth { get; set; }
        TaskItem _selectedTaskItem;
        /// <summary>
        /// True while the search box shows its italic placeholder. While it is set, the filter
        /// ignores the box text so the placeholder is never used as a search. It is set again each
        /// time the control becomes visible and cleared on the first focus of the box.
        /// </summary>
        bool _isFirstEnter = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskDropDown"/> class.
        /// </summary>
        /// <param name="isAddNewAllowed">if set to <c>true</c> allow new task item to be added.</param>
        public TaskDropDown(bool isAddNewAllowed)
        {
            InitializeComponent();

            TaskItemWidth = new TaskItemWidth();

            // -1 matches no row, so the first hover over any item always sets a tooltip.
            LastToolTipIndex = -1;
            ListBoxToolTip = new ToolTip();

            IsAddNewAllowed = isAddNewAllowed;
            // One of the two filter buttons must be checked, because CreateAllListBoxItems throws
            // when neither is.
            _rbAll.Checked = true;
            EnableSearch = true;

            // Shared with the search box: arrow keys move focus into the list, and letters or
            // digits move it into the search box.
            ListBox.KeyDown += KeyDownHandler;
            ListBox.DrawItem += new DrawItemEventHandler(listBox_DrawItem);
            // Every row is painted by listBox_DrawItem.
            ListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;

            _txtSearchTaskName.KeyDown += KeyDownHandler;


            // Rows are repainted as hovering moves the selection, so the control is
            // double-buffered to limit flicker.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);



        }

        protected override bool DoubleBuffered
        {
            // Always reports true whatever was assigned; the setter still passes the value to the
            // base class.
            get { return true; }
            set { base.DoubleBuffered = value; }
        }

        #region ITaskDropDown Members


        private bool _isAddNewAllowed = false;
        /// <summary>
        /// Gets or sets a value indicating whether new task can be added
        /// </summary>
        /// <value><c>true</c> if new task can be added; otherwise, <c>false</c>.</value>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public bool IsAddNewAllowed
        {
            get
            {
                return _isAddNewAllowed;
            }
            set
            {
                _isAddNewAllowed = value;
                SetAddNewAllowed(_isAddNewAllowed);
            }
        }


        private bool _enableSearch;
        /// <summary>
        /// Gets or sets a value indicating whether task item searching is enabled.
        /// </summary>
        /// <value><c>true</c> if search is enabled; otherwise, <c>false</c>.</value>
        public bool EnableSearch
        {
            get
            {
                return _enableSearch;
            }
            set
            {
                // Each true assignment adds one subscription and each false removes one. Assigning
                // true twice would refill the list twice per keystroke.
                if (value)
                {
                    _txtSearchTaskName.TextChanged += _txtSearchTaskName_TextChanged;
                }
                else
                {
                    _txtSearchTaskName.TextChanged -= _txtSearchTaskName_TextChanged;
                }

                _enableSearch = value;
            }
        }

        private List<TaskItem> _taskItems;
        /// <summary>
        /// Gets the task list.
        /// </summary>
        /// <value>The task list.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TaskItem> TaskItems
        {
            get
            {
                // Created on first access so callers can fill it directly and it is never null.
                if (_taskItems == null)
                {
                    _taskItems = new List<TaskItem>();
                }

                return _taskItems;
            }
        }

        /// <summary>
        /// Gets or sets the selected index of the list box.
        /// </summary>
        /// <value>The list box selected index.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ListBoxSelectedIndex
        {
            get { return ListBox.SelectedIndex; }
            set { ListBox.SelectedIndex = value; }
        }


        /// <summary>
        /// Gets or sets the selected task item.
        /// </summary>
        /// <value>The selected item.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TaskItem SelectedItem
        {
            get
            {
                return _selectedTaskItem;
            }
            set
            {
                _selectedTaskItem = value;
            }
        }

        public void UndoSelectedValue(TaskItem taskItemToSelect)
        {
            // Sets the selection and raises TaskItemChanged without touching the list box, so the
            // host receives the restored item as a new change.
            SelectedItem = taskItemToSelect;
            OnTaskItemChanged(new TaskItemChangedEventArgs(taskItemToSelect));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Applies whether adding a new task item is allowed.
        /// </summary>
        /// <param name="isAddNewAllowed">if set to <c>true</c> allow adding new task item.</param>
        private void SetAddNewAllowed(bool isAddNewAllowed)
        {
        }

        /// <summary>
        /// Creates the list of task.
        /// </summary>
        private void InternalAddItems(List<TaskItem> items)
        {
          // Clearing resets the selection. It is restored below by TaskID, so a different TaskItem
          // instance for the same task is still selected. If several items share the ID, the last
          // one wins; if none match, nothing is selected.
          ListBox.Items.Clear();
          int itemIndex;
          foreach(TaskItem item in items)
          {
            itemIndex = ListBox.Items.Add(item);
            if (SelectedItem!=null && SelectedItem.Task.TaskID == item.Task.TaskID)
              ListBox.SelectedIndex = itemIndex;
          }              
        }

        /// <summary>
        /// Complies word list which is seperated by spaces, according to the search text box text. 
        /// </summary>
        private void InternalAddItemsWithTextFilter()
        {
          // An empty box, or one still showing the placeholder, gives the unfiltered list.
          if (String.IsNullOrEmpty(_txtSearchTaskName.Text) || _isFirstEnter)
            InternalAddItems(CreateAllListBoxItems());
          else
          {
            List<TaskItem> list = new List<TaskItem>();
            string filter = _txtSearchTaskName.Text;
            // Splits on single spaces only. For example, "acme  design" gives "acme", "" and
            // "design", and the empty word matches every item because Contains("") is true.
            string[] filterWords = filter.Split(new char[] { ' ' });

            foreach (TaskItem taskItem in CreateAllListBoxItems())
            {
              if (FindWord(taskItem, filterWords))
                list.Add(taskItem);
            }

            InternalAddItems(list);
          }
        }

        private bool FindWord(TaskItem item, string[] searchCommandWords)
        {
            // Fields are joined without a separator, so a word can match across a boundary. For
            // example, Title "Build" plus company "Acme" gives "buildacme", which contains "dac".
            // A null field adds nothing to the joined text.
            string concatItemFields = (item.Task.Title +
                                        item.Customer.CompanyName +
                                        item.Project.Name).ToLower();
      
            // Every word must occur somewhere in the joined text; word order does not matter.
            foreach (string word in searchCommandWords)
            {
                if (!concatItemFields.Contains(word.ToLower()))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Private Event Handlers

        private void TaskDropDown_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            {
                // Search is switched off so writing the placeholder does not refilter the list.
                // The previous setting is restored afterwards rather than forced on.
                bool enableSearch = EnableSearch;
                EnableSearch = false;
                Font f = new System.Drawing.Font(_txtSearchTaskName.Font, FontStyle.Italic);
                _txtSearchTaskName.Font = f;
                _txtSearchTaskName.Text = "Type to search by name";
                EnableSearch = enableSearch;
                _isFirstEnter = true;
            }
        }

        private void KeyDownHandler(object sender, KeyEventArgs e)
        {
            // Up or Down from outside the list jumps into it and selects the first row. Once the
            // list has focus, normal arrow handling applies.
            if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !ListBox.Focused)
            {
                ListBox.Focus();

                if (ListBox.Items.Count > 0)
                {
                    ListBox.SelectedIndex = 0;
                }
            }
            else if (Char.IsLetterOrDigit(char.ConvertFromUtf32(e.KeyValue), 0) && !_txtSearchTaskName.Focused)
            {
                // Focus comes first so the Enter handler can clear the placeholder before the
                // character is appended. KeyValue is the key code, so letters arrive upper-case;
                // this is harmless because FindWord lowercases both sides.
                _txtSearchTaskName.Focus();
                _txtSearchTaskName.AppendText(char.ConvertFromUtf32(e.KeyValue));
            }
        }

        /// <summary>
        /// get the object to be tested according to the rect data.And it will be tested against the mouse location. 
        /// </summary>
        /// <param name="mouseListBoxLocation">The mouse location.</param>
        /// <param name="itemBounds">The item bounds.</param>
        /// <returns></returns>
        private MouseHoverAt GetMouseHoverObjectType(Point mouseListBoxLocation, Rectangle itemBounds)
        {
            // tempPoint will be used to calculate rect objects 's location.
            Point tempPoint = itemBounds.Location;

            // the first rect object is customer
            int width = TaskItemWidth.CalculatedCustomerWidth;
            Rectangle customerRect = new Rectangle(tempPoint, new System.Drawing.Size(width, itemBounds.Height));

            // the second rect object is project.
            tempPoint = new Point(width, itemBounds.Location.Y);
            width = TaskItemWidth.CalculatedProjectWidth;
            Rectangle projectRect = new Rectangle(tempPoint, new Size(width, itemBounds.Height));

            // the third rect object is task.
            tempPoint = new Point(projectRect.X + projectRect.Width, itemBounds.Location.Y);
            width = TaskItemWidth.CalculatedTaskWidth;
            Rectangle taskRect = new Rectangle(tempPoint, new Size(width, itemBounds.Height));

            // Anything right of the project column, including space beyond the task column, is
            // reported as Task.
            if(customerRect.Contains(mouseListBoxLocation))
                return MouseHoverAt.Customer;
            else if(projectRect.Contains(mouseListBoxLocation))
                return MouseHoverAt.Project;
            else
                return MouseHoverAt.Task;
        }

        /// <summary>
        /// Occurs when the mouse moves over the list box.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void _listBox_MouseMove(object sender, MouseEventArgs e)
        {
            ListBox listBox = (ListBox)sender;
            int itemIndex = listBox.IndexFromPoint(e.X,e.Y);
            // IndexFromPoint returns -1 outside the items, and those positions are ignored.
            if (itemIndex >= 0 && itemIndex < listBox.Items.Count)
            {
                // Selects the item in the list box.
                listBox.SelectedIndex = itemIndex;

                // Determine the mouse hover object's type from mouse position.
                MouseHoverAt mouseHoverObjecyType = GetMouseHoverObjectType(e.Location, listBox.GetItemRectangle(itemIndex));

                // Set the tooltip for the object of customer , project or task
                SetItemToolTip(itemIndex,mouseHoverObjecyType);
            }
        }

        /// <summary>
        /// selected mouse hover object type.
        /// </summary>
        private MouseHoverAt LastMouseHoverAt { get; set; }

        /// <summary>
        /// Last tooltip's item index.
        /// </summary>
        private int LastToolTipIndex { get; set; }

        /// <summary>
        /// Tooltip to show when mouse moves over the list box, to disply object 's content.
        /// </summary>
        private ToolTip ListBoxToolTip { get; set; }

        /// <summary>
        /// Sets the tooltip of the object item in the list box whose index was specified.
        /// </summary>
        /// <param name="itemIndex">index of the tooltip will be shown </param>
        /// <param name="mouseHoverAt">mouse hover at the customer,project or task</param>
        private void SetItemToolTip(int itemIndex, MouseHoverAt mouseHoverAt)
        {
            // The tooltip text is set only when the row or column under the mouse changes, not on
            // every mouse move.
            if (itemIndex != -1 && (LastToolTipIndex != itemIndex || LastMouseHoverAt != mouseHoverAt))
            {
                TaskItem currentItem = (TaskItem)ListBox.Items[itemIndex];
                switch (mouseHoverAt)
                {
                    case MouseHoverAt.Customer:
                        ListBoxToolTip.SetToolTip(ListBox, currentItem.Customer.CompanyName); // when mouse moves over the customer, disply customer's name.
                        break;
                    case MouseHoverAt.Project:
                        ListBoxToolTip.SetToolTip(ListBox, currentItem.Project.Name);// when mouse moves over the project, disply project's name.
                        break;
                    case MouseHoverAt.Task:
                        ListBoxToolTip.SetToolTip(ListBox, currentItem.Task.Title);// when mouse moves over the task, disply task's title.
                        break;
                    default:
                        ListBoxToolTip.SetToolTip(ListBox, currentItem.Task.Title);
                        break;
                }
                LastMouseHoverAt = mouseHoverAt;
                LastToolTipIndex = itemIndex;
            }
        }

        /// <summary>
        /// Occurs when the user clicks the mouse on a task item in the list.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>

        private void _listBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Reports the selected row, which hovering has just set to the row under the mouse. A
            // click on blank space below the items reports the last row hovered.
            if (_listBox.SelectedItem != null)
            {
                SelectedItem = (TaskItem)_listBox.SelectedItem;
                OnTaskItemChanged(new TaskItemChangedEventArgs((TaskItem)_listBox.SelectedItem));
            }
        }

        /// <summary>
        /// Occurs when a key is pressed while the List Box has focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void _listBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Return commits the selection exactly as a click does.
            if (e.KeyCode == Keys.Return && _listBox.SelectedItem != null)
            {
                SelectedItem = (TaskItem)_listBox.SelectedItem;
                OnTaskItemChanged(new TaskItemChangedEventArgs((TaskItem)_listBox.SelectedItem));
            }
        }

        /// <summary>
        /// Occurs when _listBox is made visible.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _listBox_VisibleChanged(object sender, EventArgs e)
        {
            if (ListBox.Visible)
            {
                // Refills without the text filter each time the list is shown.
                InternalAddItems(CreateAllListBoxItems());
            }
        }

        /// <summary>
        /// Gets the task list of favorite tasks.
        /// </summary>
        /// <returns></returns>
        private List<TaskItem> GetFavoriteTaskItems()
        {

            // Favourite status is read from CacheFavoriteTasks at call time, and the result keeps
            // the order of TaskItems.
            List<TaskItem> taskItems = TaskItems.FindAll(taskItem => CacheFavoriteTasks.Instance.IsTaskFavorite(taskItem.Task));


            return taskItems;
        }

        /// <summary>
        /// Occurs when search box gets focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _txtSearchTaskName_Enter(object sender, EventArgs e)
        {
            // The regular font is restored on every entry. The text is cleared only on the first
            // entry, so text typed earlier is kept on later entries.
            Font f = new System.Drawing.Font(_txtSearchTaskName.Font, FontStyle.Regular);
            _txtSearchTaskName.Font = f;
            if (_isFirstEnter)
            {
                _txtSearchTaskName.Text = String.Empty;
                _isFirstEnter = false;
            }
        }

        /// <summary>
        /// Occurs when search box's text is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _txtSearchTaskName_TextChanged(object sender, EventArgs e)
        {
          
            InternalAddItemsWithTextFilter();
        }

        #endregion

        #region Raising event Handler

        protected virtual void OnTaskItemChanged(TaskItemChangedEventArgs e)
        {
            if (TaskItemChanged != null)
                TaskItemChanged(this, e);
        }

        #endregion

        #region Item Drawing Code

        /// <summary>
        /// Pixel gaps: icon to text, and column to column.
        /// </summary>
        private static int _betweenImageText = 0;
        private static int _betweenSections = 8;

        /// <summary>
        /// Specifies the width of the item listbox's every line.
        /// </summary>
        /// <param name="sender">listbox</param>
        /// <param name="e">The item has's been changed event parameter</param>
        private void listBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            TaskItem item = (TaskItem)((ListBox)sender).Items[e.Index];
            SizeF customerNameSize = e.Graphics.MeasureString(item.Customer.CompanyName, ListBox.Font);
            SizeF customerImageSize = Resources.Customer_small.Size;
            SizeF projectNameSize = e.Graphics.MeasureString(item.Project.Name, ListBox.Font);
            SizeF projectImageSize = Resources.Project_small.Size;
            SizeF taskNameSize = e.Graphics.MeasureString(item.Task.Title, ListBox.Font);
            SizeF taskImageSixe = Resources.Task_small.Size;

            // Only the customer column decides the row height; project and task sizes are not
            // compared.
            e.ItemHeight = customerNameSize.Height > customerImageSize.Height ? (int)customerNameSize.Height : (int)customerImageSize.Height;

            // For example, with 16-pixel icons and text widths of 50, 40 and 60:
            // 16+0+50+8+16+0+40+8+16+0+60 = 214.
            e.ItemWidth = (int)customerImageSize.Width + _betweenImageText + (int)customerNameSize.Width
                        + _betweenSections + (int)projectImageSize.Width + _betweenImageText + (int)projectNameSize.Width
                        + _betweenSections + (int)taskImageSixe.Width + _betweenImageText + (int)taskNameSize.Width;

        }

        private SolidBrush foreColorBrush;

        /// <summary>
        /// Draw object items for listbox.
        /// </summary>
        /// <param name="sender">listbox</param>
        /// <param name="e">draw item parameter</param>
        private void listBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Raised with -1 when there is no item to draw.
            if (e.Index == -1)
                return;

            // The brush is cached across rows and replaced only when the fore colour changes.
            if (foreColorBrush == null)
                foreColorBrush = new SolidBrush(e.ForeColor);
            else if (foreColorBrush.Color != e.ForeColor)
            {
                foreColorBrush.Dispose();
                foreColorBrush = new SolidBrush(e.ForeColor);
            }

            Brush brush;
            // Selected rows get highlight text; e.BackColor is already the highlight colour for
            // them.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                brush = SystemBrushes.HighlightText;
            else
                brush = foreColorBrush;


            // Calculate the widths of every object column for the current task item.
            this.TaskItemWidth.CustomerMaxWidth = TaskItemWidth.GetMaxLen(TaskItems.ConvertAll(t => t.Customer.CompanyName), e.Graphics, ListBox.Font);
            // Maximum widths are measured over all TaskItems, not just the filtered rows, so
            // columns keep their width while filtering. They are recomputed for every row drawn.
            this.TaskItemWidth.ProjectMaxWidth = TaskItemWidth.GetMaxLen(TaskItems.ConvertAll(t => t.Project.Name), e.Graphics, ListBox.Font);
            this.TaskItemWidth.TaskMaxWidth = TaskItemWidth.GetMaxLen(TaskItems.ConvertAll(t => t.Task.Title), e.Graphics, ListBox.Font);

            TaskItem f = (TaskItem)((ListBox)sender).Items[e.Index];
            // The row is rendered off-screen, copied in one step and disposed. The focus rectangle
            // is drawn on top afterwards.
            Image img = CreateRowBufferBitmap(f, e.Graphics, e.Bounds, e.BackColor, brush, ListBox.Font, TaskItemWidth);
            e.Graphics.DrawImage(img, e.Bounds.Location);
            img.Dispose();

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// create the bitmap's image for everay item in the list box.
        /// </summary>
        /// <param name="taskItem">task item</param>
        /// <param name="graphics">graphics</param>
        /// <param name="bounds">Rectangle area of the item</param>
        /// <param name="backColor">back Color of the item</param>
        /// <param name="brush">fore Color of the object</param>
        /// <param name="font">font</param>
        /// <param name="taskItemWidth">width for object columns</param>
        /// <returns></returns>
        public static Image CreateRowBufferBitmap(TaskItem taskItem, Graphics graphics, Rectangle bounds, Color backColor, Brush brush, Font font, TaskItemWidth taskItemWidth)
        {
            // The caller owns the returned bitmap and must dispose it. It matches the item bounds
            // and the resolution of the target graphics.
            Bitmap buff = new Bitmap(bounds.Width, bounds.Height, graphics);
            Graphics g = Graphics.FromImage(buff);
            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            Brush bkBrush = new SolidBrush(backColor);
            g.FillRectangle(bkBrush, 0, 0, buff.Size.Width, buff.Size.Height);
            bkBrush.Dispose();


            int initialpoint = 0;
            // BoundWidth must be set before Calculate, which splits it into the three column
            // widths. This also updates the shared widths used for hover hit-testing.
            taskItemWidth.BoundWidth = bounds.Width;

            int customerLen, projectLen, taskLen;
            taskItemWidth.Calculate(out customerLen, out projectLen, out taskLen);
            
            StringFormat sf = new StringFormat();
            // Text too long for its column is cut with an ellipsis instead of wrapping onto a
            // second line.
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;

            // Customer width is available, the initial point will be reduced by a image's width
            customerLen = customerLen - Resources.Customer_small.Size.Width;

            // draw the customer image.
            g.DrawImage(Resources.Customer_small, initialpoint, 3, Resources.Customer_small.Size.Width, Resources.Customer_small.Height);

            // The initial point will increased by a image width.
            initialpoint = Resources.Customer_small.Size.Width + _betweenImageText;
            // Text is given the full row height, while icons are drawn 3 pixels down.
            RectangleF newRec = new RectangleF(initialpoint, 0, customerLen, bounds.Height);

            // draw the customer text.
            g.DrawString(taskItem.Customer.CompanyName, font, brush, newRec, sf);
            // For example, with a 16-pixel icon and customerLen 80: the text is 64 wide at x 16,
            // and the project icon starts at 16 + 64 + 8 = 88.
            initialpoint += customerLen + _betweenSections;

            // draw the project image.
            g.DrawImage(Resources.Project_small, initialpoint, 3, Resources.Project_small.Size.Width, Resources.Project_small.Height);
            initialpoint += Resources.Project_small.Size.Width + _betweenImageText;

            // This width is not available, so it  had to be reoduced.
            projectLen = projectLen - Resources.Customer_small.Size.Width;
            newRec = new RectangleF(initialpoint, 0, projectLen, bounds.Height);

            // draw the project text.
            g.DrawString(taskItem.Project.Name, font, brush, newRec, sf);
            initialpoint += projectLen + _betweenSections;

            // draw the task image.
            g.DrawImage(Resources.Task_small, initialpoint, 3, Resources.Task_small.Size.Width, Resources.Task_small.Height);
            initialpoint += Resources.Task_small.Size.Width + _betweenImageText;

            // This width is not available, so it  had to be reoduced.
            taskLen = taskLen - Resources.Customer_small.Size.Width + 10;
            newRec = new RectangleF(initialpoint, 0, taskLen, bounds.Height);

            // draw the task text.
            g.DrawString(taskItem.Task.Title, font, brush, newRec, sf);

            return buff;
        }

       /// <summary>
       /// Create the item list for the listbox
       /// </summary>
       /// <returns></returns>
        private List<TaskItem> CreateAllListBoxItems()
        {
            if (_rbAll.Checked)
            {
                // Returns the live TaskItems list itself, while the favourite option builds a new
                // list.
                return TaskItems;
            }
            else if (_rbRecent.Checked)
            {
                return GetFavoriteTaskItems();
            }
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Refills the list when the task filter option changes.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">The event parameter</param>
        private void TaskFilter_CheckedChanged(object sender, EventArgs e)
        {
          // Either button changing refills the list with the current text filter reapplied.
          InternalAddItemsWithTextFilter();
        }

        #endregion Item Drawing Code

    }

}
