/*
 * The template window that the host shows: the worker session's search inputs, what the session
 * has collected (refreshed as it changes), and a button that opens the settings dialog.
 */
using Sunny.UI;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmTemplate : Form
    {
        /// <summary>
        /// This is the worker's own session object, so the text inputs write straight into what the
        /// next collection reads.
        /// </summary>
        readonly AppSession Session;
        /// <summary>
        /// This is the LastUpdate value last drawn, and the timer redraws only when the session's
        /// value differs from it.
        /// </summary>
        DateTime ShownUpdate;
        private UILabel LblSearchKeyword;
        private UITextBox SearchKeyword;
        private UILabel LblCategory;
        private UITextBox Category;
        private UILabel LblTargetLimit;
        private UITextBox TargetLimit;
        private UISymbolButton BtnSettings;
        private UILabel LblCounts;
        private UILabel LblLog;
        private DataGridView Grid;
        private Timer TimerRefresh;

        public FrmTemplate(Account account, dynamic frmMenu, FrmAutoDoskaKg frmPlugin)
        {
            InitializeComponent();
            Session = frmPlugin.Session;
            // Handlers are already attached by InitializeComponent, so these assignments fire them
            // and write the same values back.
            SearchKeyword.Text = Session.SearchKeyword;
            Category.Text = Session.Category;
            TargetLimit.Text = Session.TargetLimit.ToString();

            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void SearchKeyword_TextChanged(object sender, EventArgs e)
        {
            Session.SearchKeyword = SearchKeyword.Text;
        }

        private void Category_TextChanged(object sender, EventArgs e)
        {
            Session.Category = Category.Text;
        }

        private void TargetLimit_TextChanged(object sender, EventArgs e)
        {
            // Text that is not a number, such as "" or "abc", leaves the previous limit in place.
            if (int.TryParse(TargetLimit.Text, out var limit)) Session.TargetLimit = limit;
        }

        private void BtnSettings_Click(object sender, EventArgs e)
        {
            // The dialog is modal over this window and is disposed once it closes.
            using (var frm = new FrmAutoDoskaKgSetting(Session)) frm.ShowDialog(this);
        }

        private void ShowSession(object sender, EventArgs e)
        {
            if (Session.LastUpdate == ShownUpdate) return;
            ShownUpdate = Session.LastUpdate;
            // The grid binds to a copy, so leads added later appear only after the next LastUpdate
            // change.
            Grid.DataSource = Session.Results.ToList();
            LblCounts.Text = string.Format(CT.Current.Counts, Session.JmlInsert, Session.JmlUpdate, Session.JmlIgnored);
            // This shows the newest entry, or clears the label while there is no log.
            LblLog.Text = Session.Logs.LastOrDefault()?.Text;
        }

        public void TranslateForm()
        {
            var ct = CT.Current;
            LblSearchKeyword.Text = ct.SearchKeyword;
            LblCategory.Text = ct.Category;
            LblTargetLimit.Text = ct.TargetLimit;
            BtnSettings.Text = ct.Options;
        }
    }
}
