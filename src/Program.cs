namespace ProjectEarth
{
#if WINDOWS || LINUX
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (Game1 g1 = new Game1())
            {
                g1.Run();
            }
        }
    }
#endif
}
