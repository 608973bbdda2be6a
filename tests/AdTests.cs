/*
 * Checks the game's ads against files served over HTTP by a python3 http.server process. Serving
 * picks a free loopback port, starts the server there, waits until it accepts connections, and
 * points AD_SERVER at it while the test body runs. When the body ends it kills the server and
 * clears the variable. Ads checks the pictures, the links each tap prints and the boutique
 * collider, then passes the device id to a second fresh game. NoActivityNoAds serves an edited
 * copy of the folder with activity_ad set to 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>The ads, from the ad server's stand-in served by python on a free local port.</summary>
public class AdTests
{
    /// <summary>
    /// Resolved four folders up from the test output folder, then into stubs/adserver.
    /// </summary>
    static readonly string files = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/adserver"));

    /// <summary>Runs the test with that folder served and the game's HTTP pointed at it.</summary>
    static void Serving(string folder, Action test)
    {
        // Port 0 makes the OS pick an unused loopback port; the listener is stopped at once so the
        // server can bind that same port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + folder) { RedirectStandardError = true });
        // Polls up to 100 times, 50 ms apart (about 5 seconds), until a connection succeeds; if
        // none does, the loop just ends and the test runs anyway.
        for (int i = 0; i < 100; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Dispose();
                break;
            }
            catch (SocketException)
            {
                System.Threading.Thread.Sleep(50);
            }
        }
        // Cleared in finally, so a later game in the same process does not look for this server.
        Environment.SetEnvironmentVariable("AD_SERVER", "127.0.0.1:" + port);
        try
        {
            test();
        }
        finally
        {
            server.Kill();
            Environment.SetEnvironmentVariable("AD_SERVER", null);
        }
    }

    [Fact]
    public void Ads()
    {
        // In the default load context this reruns Ads in a fresh game and returns; the body below
        // runs only inside that fresh game.
        if (Fresh.Outside(this))
            return;
        Serving(files, () =>
        {
            Session s = new Session();
            Assert.Equal("picture 540x160", s.Shown("ad_start"));
            Assert.Equal("picture 120x90", s.Shown("ad_left"));
            Assert.Equal("picture 110x90", s.Shown("ad_right"));
            s.Tap("ad_left").Tap("ad_right").Tap("ad_start").Tap("system_tab").Tap("ad_boutique");
            // Each of the four ad taps prints one open url line for its page.
            foreach (string page in new[] { "top_l", "top_r", "down", "boutique" })
                Assert.Contains("open url: http://ads.example/yugong/" + page + ".html", s.Printed);
            // A size.y of 150 with center.y of -75 puts the collider's top edge at 0 and its
            // bottom at -150.
            BoxCollider box = Engine.Find("ad_boutique").GetComponent<BoxCollider>();
            Assert.Equal(150, box.size.y);
            Assert.Equal(-75, box.center.y);

            // The device id stays the same across starts.
            s.game.Quit();
            // The id travels through an environment variable because the next fresh game starts
            // with empty statics.
            Environment.SetEnvironmentVariable("DEVICE", PlayerPrefs.GetString("device"));
            Fresh.Run(GetType(), nameof(SameDevice));
        });
    }

    internal void SameDevice()
    {
        // Reopening the prefs file the first game wrote makes this a restart, not a new install.
        new Session(Environment.GetEnvironmentVariable("PREFS"));
        Assert.Equal(32, PlayerPrefs.GetString("device").Length);
        Assert.Equal(Environment.GetEnvironmentVariable("DEVICE"), PlayerPrefs.GetString("device"));
    }

    [Fact]
    public void NoActivityNoAds()
    {
        if (Fresh.Outside(this))
            return;
        // Only files directly inside yugong are copied, so the edit below leaves the shared served
        // folder untouched.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(Path.Combine(folder, "yugong"));
        foreach (string file in Directory.GetFiles(Path.Combine(files, "yugong")))
            File.Copy(file, Path.Combine(folder, "yugong", Path.GetFileName(file)));
        string config = Path.Combine(folder, "yugong", "ad.php");
        File.WriteAllText(config, File.ReadAllText(config).Replace("\"activity_ad\": 1", "\"activity_ad\": 0"));
        Serving(folder, () =>
        {
            // The ad objects can still be tapped, but with activity_ad at 0 they show no picture
            // and open no link.
            Session s = new Session().Tap("ad_left").Tap("ad_start");
            Assert.Null(s.Shown("ad_left"));
            Assert.Null(s.Shown("ad_start"));
            Assert.DoesNotContain("open url:", s.Printed);
        });
    }
}
