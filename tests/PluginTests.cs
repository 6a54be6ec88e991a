/*
 * Exercises the plugin against the stubs by reloading it with new INI settings before each step,
 * so only the hooks from the latest load act. The tests check three things: extra boss drops
 * follow the settings in force when the drop happens, shrines close on the server once the
 * per-stage activation limit is reached, and the plugin assembly carries two marker attributes.
 */
#:package xunit.v3@3.2.2
#:project ../src/ClampMountainShrine.csproj
using RoR2;
using UnityEngine.Networking;
using Xunit;
using Plugin = ClampMountainShrine.ClampMountainShrine;

public class PluginJobs
{
    // Loads the plugin on the server, unhooked, with its settings.
    static void Awake(string settings)
    {
        // Nulls every hook field in the On.RoR2 stub types, so hooks added by an earlier Awake are
        // dropped before the new plugin adds its own.
        typeof(Stage).Assembly.GetTypes().Where(t => t.Namespace == "On.RoR2").SelectMany(t => t.GetFields()).ToList().ForEach(f => f.SetValue(null, null));
        // A fresh temp directory makes the relative BepInEx/config path used by BaseUnityPlugin
        // point at the file written next.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        File.WriteAllText(Directory.CreateDirectory("BepInEx/config") + "/" + Plugin.PluginGUID + ".cfg", "[Settings]\n" + settings);
        NetworkServer.active = true;
        new Plugin().Awake();
    }

    static bool Open(ShrineBossBehavior shrine)
    {
        shrine.FixedUpdate();
        return shrine.purchaseInteraction.available;
    }

    [Fact]
    public void DropsFollowTheSettingsOnlyDuringTheDrop()
    {
        var boss = new BossGroup { bonusRewardCount = 8 };
        Awake("Max Extra Drops = 1");
        boss.DropRewards();
        Awake("Max Extra Drops = -1");
        boss.DropRewards();
        Awake("# Max Extra Drops = 1");
        boss.DropRewards();
        // The expected drops are 2 (1 + 1 extra under a cap of 1), then 9 (1 + all 8 under -1),
        // then 6 when the key is commented out and the default applies. bonusRewardCount still
        // ends at 8, so the cap only acts during the drop.
        Assert.Equal((2 + 9 + 6, 8), (boss.droppedCount, boss.bonusRewardCount));
    }

    [Fact]
    public void ShrinesTurnOffAtTheServersLimitForTheStage()
    {
        var shrine = new ShrineBossBehavior();
        Awake("Max Activations = 1");
        shrine.AddShrineStack(null);
        // The test expects the stage start to clear the stage's count and the call made while the
        // server is inactive not to count, which leaves the shrine open.
        new Stage().Start();
        NetworkServer.active = false;
        shrine.AddShrineStack(null);
        NetworkServer.active = true;
        Assert.True(Open(shrine));
        shrine.AddShrineStack(null);
        Assert.Equal((false, false, true, 1), (Open(shrine), shrine.symbolTransform.gameObject.activeSelf, shrine.waitingForRefresh, shrine.purchaseCount));
        Awake("Max Activations = -1");
        // -1 leaves shrines open, while 0 closes even a fresh shrine once a stage has started.
        Assert.True(Open(new ShrineBossBehavior()));
        Awake("Max Activations = 0");
        new Stage().Start();
        Assert.False(Open(new ShrineBossBehavior()));
    }

    [Fact]
    public void PluginAssemblyCarriesBothMarkers()
    {
        var names = typeof(Plugin).Assembly.GetCustomAttributes(false).Select(a => a.GetType().FullName);
        Assert.Contains("EnigmaticThunder.ManualNetworkRegistrationAttribute", names);
        Assert.Contains("R2API.Utils.ManualNetworkRegistrationAttribute", names);
    }
}
