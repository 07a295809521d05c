/*
 * The account that the host hands each plug-in.
 */
namespace Obsalin;

public class Account
{
    public int Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
}
