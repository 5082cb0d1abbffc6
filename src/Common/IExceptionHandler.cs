namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Marks the program's handler of unhandled exceptions.
    /// </summary>
    public interface IExceptionHandler
    {
    }
}
