/*
 * Hashes a string by encoding it as UTF-8, running SHA-256 over the bytes and returning the
 * 32-byte digest as 64 lowercase hex characters.
 */
using System.Security.Cryptography;
using System.Text;

public static class SecureHelper
{
    public static string Hash(string data)
    {
        byte[] toHash = System.Text.Encoding.UTF8.GetBytes(data);

        using HashAlgorithm sha = new SHA256Managed();

        byte[] hash = sha.ComputeHash(toHash);

        return GetHexStringFromHash(hash);
    }

    private static string GetHexStringFromHash(byte[] hash)
    {
        string hexString = string.Empty;

        foreach (byte b in hash)
        {
            // The "x2" format writes each byte as two lowercase hex digits, so 0x0A becomes "0a".
            hexString += b.ToString("x2");
        }
        return hexString;
    }



}
