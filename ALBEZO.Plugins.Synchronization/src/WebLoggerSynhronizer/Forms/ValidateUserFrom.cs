/*
 * Shows users whose email failed validation and lets the operator correct them. The caller fills
 * UserItems; Load makes one row per item, with the row's Tag pointing back at it. Editing a row
 * re-checks its email and then either removes the row or refreshes it. OK stays disabled while any
 * item is invalid, and the form closes itself with OK once the last row is gone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.Forms
{
    public partial class ValidateUserFrom : Form
    {
        #region [ - Public classes - ]

        /// <summary>
        /// Pairs a User with validation flags; EmailValidating true means the email passed
        /// validation.
        /// </summary>
        public class ListViewUserItem
        {
            private User user;
            private bool emailValidating;
            private bool passwordValidating;

            public User User
            {
                get { return user; }
                set { user = value; }
            }

            public bool EmailValidating
            {
                get { return emailValidating; }
                set { emailValidating = value; }
            }

            public bool PasswordValidating
            {
                get { return passwordValidating; }
                set { passwordValidating = value; }
            }
        }

        #endregion [ - Public classes - ]

        #region [ - Constructors - ]

        public ValidateUserFrom()
        {
            InitializeComponent();
        }

        #endregion [ - Constructors - ]

        #region [ - Public properties - ]

        /// <summary>
        /// Must be set before the form loads, because Load and SetOkButtonEnabled enumerate it.
        /// Rows removed from the list view stay in this list.
        /// </summary>
        public List<ListViewUserItem> UserItems
        {
            get { return userItems; }
            set { userItems = value; }
        }

        #endregion [ - Public properties - ]

        #region [ - Event handlers - ]

        void ValidateUserFrom_Load(object sender, EventArgs e)
        {
            foreach (var userItem in UserItems)
            {
                ListViewItem listViewItem = new ListViewItem(userItem.User.DisplayName);
                // Adds the empty sub-item that RowInit fills with the Invalid Email text.
                listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem());
                RowInit(listViewItem, userItem);
                _lvUsers.Items.Add(listViewItem);
            }

            SetOkButtonEnabled();
        }

        void _lvUsers_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_lvUsers.SelectedItems.Count > 0 && e.Button == MouseButtons.Left)
            {
                EditUser(_lvUsers.SelectedItems[0]);
            }
        }

        void _tsmiEdit_Click(object sender, EventArgs e)
        {
            if (_lvUsers.SelectedItems.Count > 0)
            {
                EditUser(_lvUsers.SelectedItems[0]);
            }
        }

        void _cMenuEditUser_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Suppresses the context menu when no row is selected, so Edit is never offered
            // without a target.
            e.Cancel = _lvUsers.SelectedItems.Count == 0;
        }

        #endregion [ - Event handlers - ]

        #region [ - Private methods - ]

        void EditUser(ListViewItem selectedListViewItem)
        {
            var editedUserItem = (ListViewUserItem)_lvUsers.SelectedItems[0].Tag;

            EditUserFrom editForm = new EditUserFrom(editedUserItem.User, true);
            if (editForm.ShowDialog() == DialogResult.OK)
            {
                User user = editForm.User;

                // The flag is recomputed from the edited email, so the row either becomes valid or
                // stays marked invalid.
                editedUserItem.EmailValidating = UserDetailsView.ValidateEmail(user.Email);

                if (editedUserItem.EmailValidating)
                {
                    _lvUsers.Items.Remove(selectedListViewItem);
                    // An empty list means every row was edited into a valid email, so the dialog
                    // closes with OK on its own.
                    if (_lvUsers.Items.Count == 0)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
                else
                {
                    RowInit(selectedListViewItem, editedUserItem);
                }

                SetOkButtonEnabled();
            }
        }

        void RowInit(ListViewItem listViewItem, ListViewUserItem userItem)
        {
            listViewItem.Text = userItem.User.DisplayName;
            // The cell is found by the column's display index, which is 1 for Invalid Email and
            // matches the sub-item added in Load. EmailValidating false shows Yes.
            listViewItem.SubItems[_chWrongEmail.DisplayIndex].Text = userItem.EmailValidating ? "No" : "Yes";
            listViewItem.Tag = userItem;
        }

        void SetOkButtonEnabled()
        {
            // For example, three items with one still false keep OK disabled; an empty list
            // enables it.
            _btnOK.Enabled = !UserItems.Exists(userItem => userItem.EmailValidating == false);
        }

        #endregion [ - Private methods - ]

        #region [ - Private Fields - ]

        List<ListViewUserItem> userItems;

        #endregion [ - Private Fields - ]
    }
}
