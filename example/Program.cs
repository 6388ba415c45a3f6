using System;
using System.Threading;
using System.Windows;
using SilverlightErrorLogger;

// Plays the Silverlight host and logs one real error with each LoggingType.
class Program
{
    static void Main()
    {
        new Application(new Uri("http://127.0.0.1/ClientBin/Example.xap"));
        ErrorLogger.ServerUrl = "http://127.0.0.1:8080/";
        Console.WriteLine(ErrorLogger.GetLastLoggedError() ?? "Nothing is logged yet.");

        try
        {
            int[] numbers = new int[1];
            numbers[1] = 1;
        }
        catch (Exception e)
        {
            foreach (ErrorLogger.LoggingType type in Enum.GetValues(typeof(ErrorLogger.LoggingType)))
            {
                ErrorLogger.LogError(type + ": " + e.Message, e.StackTrace, type);
            }
        }

        Console.WriteLine(ErrorLogger.GetLastLoggedError());
        // The server requests are fire-and-forget: give them a moment to go out.
        Thread.Sleep(2000);
    }
}
