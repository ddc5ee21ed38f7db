/// <summary>
/// Reset object to its initial plased status
/// </summary>
public interface IResetable
{
    /// <summary>
    /// Reset object to its begining status
    /// </summary>
    /// <param name="immediately">should it reset immediately (without some tween or other time related thing</param>
    void OnReset(bool immediately);
}
