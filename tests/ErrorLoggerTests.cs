/*
 * Tests ErrorLogger's two sinks: a per-package client log in isolated storage and an HTTP request
 * to a log server. Each test first creates its own Application host, because the client log file
 * is named after the .xap and storage persists between runs. Server tests point the static
 * ServerUrl at a local HttpListener and read back the E and S query values.
 */
using System;
using System.Collections.Specialized;
using System.IO.IsolatedStorage;
using System.Net;
using System.Net.Sockets;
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

    // Plays the log server on a free loopback port and returns the query of the one request.
    static NameValueCollection LogToServer(string message, string stackTrace, ErrorLogger.LoggingType type)
    {
        // Binding to port 0 lets the OS pick a free port; the probe is stopped so HttpListener can
        // take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using (var server = new HttpListener())
        {
            ErrorLogger.ServerUrl = "http://127.0.0.1:" + port + "/";
            server.Prefixes.Add(ErrorLogger.ServerUrl);
            server.Start();
            // Waiting for the context starts before logging so the request cannot arrive
            // unobserved.
            var request = server.GetContextAsync();
            ErrorLogger.LogError(message, stackTrace, type);
            Assert.True(request.Wait(5000), "no request reached the server");
            // Closing the response answers the logger's request.
            request.Result.Response.Close();
            Assert.Equal("/logcreate.php", request.Result.Request.Url.AbsolutePath);
            return request.Result.Request.QueryString;
        }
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
            // The file is named after the package's .xap file name with .txt appended.
            Assert.True(store.FileExists(name + ".xap.txt"));
        }

        // A fresh package sees none of the previous package's log.
        NewHost();
        Assert.Null(ErrorLogger.GetLastLoggedError());
    }

    [Fact]
    public void ServerGetsMessageAndTraceEscaped()
    {
        var query = LogToServer("a&b=c#d", "at x & y = z #1", ErrorLogger.LoggingType.Server);
        Assert.Equal("a&b=c#d", query["E"]);
        Assert.Equal("at x & y = z #1", query["S"]);
    }

    [Fact]
    public void ServerTrimsOnlyTheTraceTo1800Characters()
    {
        var query = LogToServer(new string('m', 500), new string('s', 2000), ErrorLogger.LoggingType.Server);
        Assert.Equal(new string('m', 500), query["E"]);
        // Message and trace share an 1800-character budget: 1800 minus 500 leaves 1300 trace
        // characters.
        Assert.Equal(1300, query["S"].Length);

        // A 1900-character message exceeds the budget alone, so it is sent whole and the trace is
        // sent empty.
        query = LogToServer(new string('m', 1900), "trace", ErrorLogger.LoggingType.Server);
        Assert.Equal(1900, query["E"].Length);
        Assert.Equal("", query["S"]);
    }

    [Fact]
    public void ClientAndServerLogsBoth()
    {
        NewHost();
        string trace = new string('s', 2000);
        Assert.Equal("both", LogToServer("both", trace, ErrorLogger.LoggingType.ClientAndServer)["E"]);
        // The client copy keeps all 2000 trace characters, untrimmed.
        Assert.Contains(trace, ErrorLogger.GetLastLoggedError());
    }
}
