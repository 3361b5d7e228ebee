using System;
using System.Text;

/// <summary>
/// Encoding of stored records: Base64 of the text.
/// </summary>
public static class MD5Code
{
    public static string Encode(string str)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
    }

    public static string Decode(string str)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(str));
    }
}
