/*
 * What the plug-in's forms share: the forms registered for translation, the debug output, and the
 * placing of a control on its parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin;

public static class App
{
    public static List<Form> TranslateForms { get; } = new List<Form>();

    public static void Debug(string message, string code)
    {
        Console.WriteLine("[" + code + "] " + message);
    }

    public static T Place<T>(Control parent, T control, int x, int y, int width) where T : Control
    {
        control.SetBounds(x, y, width, 25);
        parent.Controls.Add(control);
        return control;
    }
}
