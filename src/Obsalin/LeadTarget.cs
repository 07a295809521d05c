/*
 * An ad taken from a list page, whose own page is still to be read.
 */
namespace Obsalin;

public class LeadTarget
{
    public string Id { get; set; }
    public string Url { get; set; }
}
