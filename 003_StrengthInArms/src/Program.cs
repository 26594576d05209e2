/*
 * Program entry point that creates a Main instance and runs it.
 */
using Microsoft.Xna.Framework;
namespace Strength_In_Arms {
    static class Program {
        static void Main(string[] args) {            
            // The using block disposes the game even if Run throws.
            using (Main game = new Main())
                game.Run();
        }
    }
}
