using System;
using System.Windows;
using SilverlightErrorLogger;
using Xunit;

public class ErrorLoggerTests
{
    // Isolated storage outlives a run, so each test hosts a package of its own.
    static string NewHost()
    {
        string name = Guid.NewGuid().ToString();
        new Application(new Uri("http://127.0.0.1/ClientBin/" + name + ".xap"));
        return name;
    }

    [Fact]
    public void NothingLoggedReadsNull()
    {
        NewHost();
        Assert.Null(ErrorLogger.GetLastLoggedError());
    }
}
