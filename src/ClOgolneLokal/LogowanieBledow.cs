namespace SelroTro.ClOgolneLokal
{
    public interface ILogger
    {
    }

    /// <summary>
    /// The process-wide logger; the library only keeps a reference to it.
    /// </summary>
    public class LogowanieBledow : ILogger
    {
        public static LogowanieBledow Instance { get; } = new LogowanieBledow();

        private LogowanieBledow()
        {
        }
    }
}
