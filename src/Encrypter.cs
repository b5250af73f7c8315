using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-GCM encryption of strings under a password. Each value gets a fresh salt and nonce, so the
/// same text encrypts differently each time; the key is derived from the password and salt with
/// PBKDF2. The result is Base64 of salt, nonce, tag and cipher text, in that order.
/// </summary>
public class Encrypter
{
    private const int SaltSize = 16;

    private const int NonceSize = 12;

    private const int TagSize = 16;

    private const int Iterations = 10000;

    public string Encrypt(string value, string password)
    {
        byte[] plain = Encoding.UTF8.GetBytes(value);
        byte[] data = new byte[SaltSize + NonceSize + TagSize + plain.Length];
        RandomNumberGenerator.Fill(new Span<byte>(data, 0, SaltSize + NonceSize));
        using (var aes = new AesGcm(Key(password, data), TagSize))
        {
            aes.Encrypt(new Span<byte>(data, SaltSize, NonceSize), plain, new Span<byte>(data, SaltSize + NonceSize + TagSize, plain.Length), new Span<byte>(data, SaltSize + NonceSize, TagSize));
        }
        return Convert.ToBase64String(data);
    }

    /// <summary>
    /// False, with value null, for anything that is not Base64 of data this password encrypted:
    /// the tag check fails on a wrong password or a changed byte.
    /// </summary>
    public bool TryDecrypt(string encrypted, string password, out string value)
    {
        value = null;
        try
        {
            byte[] data = Convert.FromBase64String(encrypted);
            if (data.Length < SaltSize + NonceSize + TagSize)
            {
                return false;
            }
            byte[] plain = new byte[data.Length - SaltSize - NonceSize - TagSize];
            using (var aes = new AesGcm(Key(password, data), TagSize))
            {
                aes.Decrypt(new Span<byte>(data, SaltSize, NonceSize), new Span<byte>(data, SaltSize + NonceSize + TagSize, plain.Length), new Span<byte>(data, SaltSize + NonceSize, TagSize), plain);
            }
            value = Encoding.UTF8.GetString(plain);
            return true;
        }
        catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentNullException)
        {
            return false;
        }
    }

    /// <summary>
    /// The 256-bit key for the password and the salt at the start of data.
    /// </summary>
    private static byte[] Key(string password, byte[] data)
    {
        return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), new ReadOnlySpan<byte>(data, 0, SaltSize), Iterations, HashAlgorithmName.SHA256, 32);
    }
}
