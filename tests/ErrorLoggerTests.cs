using System;
using System.IO.IsolatedStorage;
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

    [Fact]
    public void ClientKeepsOnlyTheLastErrorOfItsOwnPackage()
    {
        string name = NewHost();
        ErrorLogger.LogError("first", "trace one", ErrorLogger.LoggingType.Client);
        ErrorLogger.LogError("second", "trace two", ErrorLogger.LoggingType.Client);

        string log = ErrorLogger.GetLastLoggedError();
        Assert.Contains("second", log);
        Assert.Contains("trace two", log);
        Assert.DoesNotContain("first", log);
        using (var store = IsolatedStorageFile.GetUserStoreForApplication())
        {
            Assert.True(store.FileExists(name + ".xap.txt"));
        }

        NewHost();
        Assert.Null(ErrorLogger.GetLastLoggedError());
    }
}
