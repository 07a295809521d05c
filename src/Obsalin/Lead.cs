/*
 * One collected ad with its phone.
 */
namespace Obsalin;

public class Lead
{
    public string Id { get; set; }
    public string Url { get; set; }
    public string Title { get; set; }
    public string Phone { get; set; }
}
