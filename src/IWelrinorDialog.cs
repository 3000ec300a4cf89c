using System;

/// <summary>
/// A dialog that tells its subscribers the text of the button that closed it.
/// </summary>
public interface IWelrinorDialog
{
    void SubscribeClosed(Action<string> subscriber);
}
