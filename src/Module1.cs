/*
 * Decodes strings by XOR-ing each character with a key, refusing callers from other assemblies.
 */
using System.Reflection;
using System.Text;

internal class Module1
{
    public static string SERT(string text, int key)
    {

        if (Assembly.GetExecutingAssembly().FullName != Assembly.GetCallingAssembly().FullName)
            return null;

        StringBuilder result = new StringBuilder();
        for (int index = 0; index < text.Length; index++)
        {
            // Only the key's low 16 bits survive the cast to char.
            result.Append((char)(text[index] ^ key));
        }
        return result.ToString();
    }
}
