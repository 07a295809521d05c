/*
 * The host's plug-in contract: the host names, shows and commands each account's plug-in through it.
 */
using System;
using System.Threading.Tasks;

namespace Obsalin;

public interface IPlugin2
{
    String Name();
    FrmTemplate PluginForm();
    Task Start();
    void Stop();
    void ResetCount();
}
