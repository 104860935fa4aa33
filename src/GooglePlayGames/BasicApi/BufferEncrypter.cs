namespace GooglePlayGames.BasicApi
{
    using System;

    /// <summary>
    /// Buffer Encrypt/Decrypt delegate.  The framework will invoke the
    /// delegate with the required parameters where encrypt == true is
    /// Encrypt, and false is Decrypt.
    /// </summary>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
