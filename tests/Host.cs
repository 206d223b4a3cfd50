using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes in the test process, with a PlayerPrefs file of its own and the remote
/// config served on 127.0.0.1.
/// </summary>
static class Host
{
    /// <summary>What the config server replies to a path.</summary>
    public static Func<string, string> Reply;

    static Host()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "tests-PlayerPrefs.txt");
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(server + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext c = await listener.GetContextAsync();
                _ = Task.Run(() =>
                {
                    c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(Reply(c.Request.Url.AbsolutePath)));
                    c.Response.Close();
                });
            }
        });
        Environment.SetEnvironmentVariable(Scenes.ConfigSetting, server);
        Scenes.Register();
    }

    /// <summary>Loads the scene, as on a start with the config server replying so, and runs its first frame.</summary>
    public static void Load(int buildIndex, Func<string, string> reply = null)
    {
        Reply = reply ?? (path => "off");
        SceneManager.LoadScene(buildIndex);
        Engine.Run(2f / 60);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>Runs frames until done, for at most that much game time.</summary>
    public static void RunUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Frame();
        Assert.True(done());
    }
}
