/*
 * Wraps one account's worker and template forms as a host plugin, giving the host a per-account
 * name, the template window, and commands that the worker form carries out.
 */
using System;
using System.Threading.Tasks;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly Account Account;
        public readonly FrmAutoDoskaKg FrmPlugin;
        public readonly FrmTemplate FrmTemplate;

        public AppPlugin(Account account, dynamic frmMenu)
        {
            this.Account = account;
            FrmPlugin = new FrmAutoDoskaKg(account, frmMenu);
            // Built after FrmPlugin because it is handed that instance, so both forms work with
            // one worker.
            FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        public String Name()
        {
            // Joins account code, a separator decoded by SERT, and account id, giving each account
            // its own name.
            return this.Account.Code + Module1.SERT("쟴", 2084095961) + this.Account.Id;
        }

        public FrmTemplate PluginForm()
        {
            return this.FrmTemplate;
        }

        public async Task Start()
        {
            this.FrmPlugin.Start();
        }

        public void Stop()
        {
            // Stopping closes the worker form; no separate stop call is made.
            FrmPlugin.Close();
        }

        public void ResetCount()
        {
            FrmPlugin.ResetCount();
        }
    }
}
