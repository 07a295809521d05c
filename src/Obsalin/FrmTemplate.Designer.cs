/*
 * Builds the template window's controls and hangs the form's handlers on their events.
 */
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmTemplate
    {
        private void InitializeComponent()
        {
            ClientSize = new Size(640, 420);
            LblSearchKeyword = App.Place(this, new UILabel(), 10, 10, 80);
            SearchKeyword = App.Place(this, new UITextBox(), 90, 10, 150);
            LblCategory = App.Place(this, new UILabel(), 250, 10, 80);
            Category = App.Place(this, new UITextBox(), 330, 10, 100);
            LblTargetLimit = App.Place(this, new UILabel(), 440, 10, 50);
            TargetLimit = App.Place(this, new UITextBox(), 490, 10, 40);
            BtnSettings = App.Place(this, new UISymbolButton(), 540, 8, 90);
            LblCounts = App.Place(this, new UILabel(), 10, 40, 620);
            LblLog = App.Place(this, new UILabel { UseMnemonic = false }, 10, 65, 620);
            Grid = App.Place(this, new DataGridView { ReadOnly = true, AllowUserToAddRows = false }, 10, 95, 620);
            Grid.Height = 315;
            Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TimerRefresh = new Timer { Interval = 500, Enabled = true };

            SearchKeyword.TextChanged += SearchKeyword_TextChanged;
            Category.TextChanged += Category_TextChanged;
            TargetLimit.TextChanged += TargetLimit_TextChanged;
            BtnSettings.Click += BtnSettings_Click;
            TimerRefresh.Tick += ShowSession;
        }
    }
}
