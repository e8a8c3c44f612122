// Stand-in for the GreedyGame ads SDK: GreedyGameAgent, GGAdConfig, GreedyAgentListener (plain, written from the game's calls).
using System;
using System.Collections.Generic;

namespace GreedyGame.Runtime
{
    /// <summary>
    /// The GreedyGame agent. Stand-in: keeps the config given to init (Config), opens engagement
    /// windows only after init and only for units in it (OpenedWindows), counts refreshes (Refreshes).
    /// </summary>
    public class GreedyGameAgent
    {
        public static GreedyGameAgent Instance { get; } = new GreedyGameAgent();

        public GGAdConfig Config { get; private set; }
        public int Refreshes { get; private set; }
        public List<string> OpenedWindows { get; } = new List<string>();

        public void init(GGAdConfig config)
        {
            Config = config;
            Console.WriteLine("[GreedyGame] init with units " + string.Join(", ", config.Units));
        }

        public void showEngagementWindow(string unitId)
        {
            if (Config == null || !Config.Units.Contains(unitId)) return;
            OpenedWindows.Add(unitId);
            Console.WriteLine("[GreedyGame] engagement window " + unitId);
        }

        public void startEventRefresh()
        {
            Refreshes++;
            Console.WriteLine("[GreedyGame] event refresh " + Refreshes);
        }

        internal void Reset()
        {
            Config = null;
            Refreshes = 0;
            OpenedWindows.Clear();
        }
    }

    /// <summary>What the agent is set up with. Stand-in: Units, AdmobMediation and Listener read it back.</summary>
    public class GGAdConfig
    {
        public List<string> Units { get; } = new List<string>();
        public bool AdmobMediation { get; private set; }
        public GreedyAgentListener Listener { get; private set; }

        public void addUnitList(List<string> units) => Units.AddRange(units);
        public void enableAdmobMediation(bool enable) => AdmobMediation = enable;
        public void setListener(GreedyAgentListener listener) => Listener = listener;
    }

    /// <summary>Receives the agent's events (none are raised here).</summary>
    public class GreedyAgentListener { }
}
