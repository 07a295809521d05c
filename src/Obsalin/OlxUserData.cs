/*
 * What an OlxUser holds; nothing reads a member of it.
 */
namespace Obsalin;

public class OlxUserData
{
}
