/*
 * One step of a collection: when it happened and what it was.
 */
using System;

namespace Obsalin;

public class Log
{
    public DateTime Time { get; set; }
    public string Text { get; set; }
}
