/*
 * Caches every saved world the first time the class is used. The static constructor makes sure the
 * relative Worlds/ directory exists, reads each .world file in it and its subfolders, and keys the
 * world states by their world number. Lookups and listings then serve only that cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using RenvoLix;

namespace Strength_In_Arms
{
  public static class WorldManager
  {
    private static Dictionary<int, ScreenState_World> worlds;

    static WorldManager()
    {
      worlds = new Dictionary<int, ScreenState_World>();

      DirectoryInfo di = Directory.CreateDirectory(getWorldDirectory());
      FileInfo[] fis = di.GetFiles("*.world", SearchOption.AllDirectories);
      for (int i = 0; i < fis.Length; i++)
      {
        // A file that can't be read as a world is left out; of two with one number, the later
        // read is kept.
        ScreenState_World world = loadOverworld(fis[i].FullName) as ScreenState_World;
        if (world != null)
        {
          worlds[world.world] = world;
        }
      }
    }
    private static ScreenState loadOverworld(String filename)
    {
      using Stream stream = File.Open(filename, FileMode.Open);

      ScreenState state = SaveFormatter.read(stream) as ScreenState;
      stream.Close();
      return state;
    }
    /// <summary>
    /// Returns the cached instance itself, so a caller's changes show up in later lookups; an
    /// unknown number gives null.
    /// </summary>
    public static ScreenState_World loadOverworld(int world)
    {
      if (worlds.ContainsKey(world))
        return worlds[world];
      return null;
    }
    public static ScreenState_World[] getWorlds()
    {
      return worlds.Values.ToArray();
    }
    public static String getWorldDirectory()
    {
      return "Worlds/";
    }
  }
}
