/*
 * The template window that the host shows; its window is still to be written.
 */
using System.Windows.Forms;

namespace Obsalin;

public class FrmTemplate : Form
{
    public FrmTemplate(Account account, dynamic frmMenu, FrmAutoDoskaKg frmPlugin)
    {
    }
}
