/*
 * The worker: holds one account's session; its collection is still to be written.
 */
using System.Windows.Forms;

namespace Obsalin;

public class FrmAutoDoskaKg : Form
{
    public readonly AppSession Session;
    public readonly dynamic FrmMenu;

    public FrmAutoDoskaKg(Account account, dynamic frmMenu)
    {
        Session = new AppSession(account.Code, account.Name, new AppSettings());
        FrmMenu = frmMenu;
    }

    public void Start()
    {
    }

    public void ResetCount()
    {
    }
}
