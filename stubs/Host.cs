// Stand-ins for BepInEx, Unity and the game, with what the plugin touches. Each game method runs
// through its hook, if any, with its body as orig.
using System;
using System.Reflection;
using BepInEx.Configuration;
using Microsoft.Extensions.Configuration;
using UnityEngine;
using G = RoR2;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID;

        public BepInPlugin(string GUID, string Name, string Version) => this.GUID = GUID;
    }

    public class BaseUnityPlugin
    {
        public ConfigFile Config { get; }

        public BaseUnityPlugin() => Config = new ConfigFile("BepInEx/config/" + GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigDefinition
    {
        public string Key;

        public ConfigDefinition(string section, string key) => Key = section + ":" + key;
    }

    public class ConfigDescription
    {
        public ConfigDescription(string description)
        {
        }
    }

    public class ConfigEntry<T>
    {
        public T Value;
    }

    public class ConfigFile
    {
        private readonly IConfiguration file;

        public ConfigFile(string path) => file = new ConfigurationBuilder().AddIniFile(System.IO.Path.GetFullPath(path), true).Build();

        /// <summary>
        /// Only reads the key from the INI file and falls back to the default when the key or the
        /// file is missing; BepInEx would also write the entry and its description to the file, but
        /// this stub never writes and ignores the description.
        /// </summary>
        public ConfigEntry<T> Bind<T>(ConfigDefinition definition, T defaultValue, ConfigDescription description) => new ConfigEntry<T> { Value = file.GetValue(definition.Key, defaultValue) };
    }
}

namespace UnityEngine
{
    public class GameObject
    {
        public bool activeSelf = true;

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Transform
    {
        public GameObject gameObject = new GameObject();
    }
}

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        public static bool active;
    }
}

namespace RoR2
{
    public class Interactor
    {
    }

    public class PurchaseInteraction
    {
        public bool available = true;

        public void SetAvailable(bool newAvailable) => available = newAvailable;
    }

    public class BossGroup
    {
        public int bonusRewardCount, droppedCount;

        /// <summary>
        /// The stub body only adds 1 + bonusRewardCount to a counter, where the game spawns the
        /// reward items.
        /// </summary>
        public void DropRewards() => (On.RoR2.BossGroup.DropRewards ?? ((o, s) => o(s)))(self => self.droppedCount += 1 + self.bonusRewardCount, this);
    }

    public class Stage
    {
        public void Start() => On.RoR2.Stage.Start?.Invoke(self => { }, this);
    }

    public class ShrineBossBehavior
    {
        public bool waitingForRefresh;
        public float refreshTimer;
        public Transform symbolTransform = new Transform();
        public int purchaseCount, maxPurchaseCount = 1;
        public PurchaseInteraction purchaseInteraction = new PurchaseInteraction();

        public void AddShrineStack(Interactor interactor) => (On.RoR2.ShrineBossBehavior.AddShrineStack ?? ((o, s, i) => o(s, i)))((self, i) => self.purchaseCount++, this, interactor);

        public void FixedUpdate() => On.RoR2.ShrineBossBehavior.FixedUpdate?.Invoke(self => { }, this);
    }
}

namespace On.RoR2
{
    public static class BossGroup
    {
        public static Action<Action<G.BossGroup>, G.BossGroup> DropRewards;
    }

    public static class Stage
    {
        public static Action<Action<G.Stage>, G.Stage> Start;
    }

    public static class ShrineBossBehavior
    {
        public static Action<Action<G.ShrineBossBehavior, G.Interactor>, G.ShrineBossBehavior, G.Interactor> AddShrineStack;
        public static Action<Action<G.ShrineBossBehavior>, G.ShrineBossBehavior> FixedUpdate;
    }
}
