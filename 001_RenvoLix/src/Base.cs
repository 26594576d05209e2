using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix {
    public static class Base {
        public static float VERSION = 1.0f;
        public static double gtms = 0;

        static bool exit = false;
        static BufferedStack<Screen> screens = new BufferedStack<Screen>();
        static BufferedList<User> users = new BufferedList<User>();
        static BufferedList<Input> inputinactive = new BufferedList<Input>();

        public static GraphicsDeviceManager graphics;
        public static ContentManager content;
        static GameWindow window;

        public static double ums = 0,
            dms = 0,
            oms = 0;

        public static void init(GraphicsDeviceManager graphics, ContentManager content, GameWindow window) {
            Base.graphics = graphics;
            Base.content = content;
            Base.window = window;

            inputinactive.add(new Input_Keyboard());
            inputinactive.add(new Input_Gamepad(PlayerIndex.One));
            inputinactive.add(new Input_Gamepad(PlayerIndex.Two));
            inputinactive.add(new Input_Gamepad(PlayerIndex.Three));
            inputinactive.add(new Input_Gamepad(PlayerIndex.Four));

            window.ClientSizeChanged += new EventHandler<EventArgs>(windowResized);
        }

        public static bool getFullscreen() {
            return graphics.IsFullScreen;
        }

        public static void setFullscreen(bool fullscreen) {
            if (fullscreen != graphics.IsFullScreen) {
                graphics.ToggleFullScreen();
            }
        }

        /// <summary>
        /// All control passes to one screen. All screens are removed.
        /// </summary>
        /// <param name="screen">Screen to pass control to</param>
        public static void loadScreen(Screen screen) {
            while (screens.count_after_commit > 0) {
                screens.pop();
            }

            pushScreen(screen);
        }

        /// <summary>
        /// The currently active screen passes control to another then is put 'asleep'.
        /// </summary>
        /// <param name="screen">Screen to pass control to</param>
        public static void pushScreen(Screen screen) {
            foreach (User user in users) {
                screen.userAdded(user);
            }
            screens.push(screen);
            screen.activate();
        }

        public static void returnFrom(Screen screen, string message = "", object arg = null) {
            if (screen == screens.peek()) {
                screens.pop();
                screens.get(1).message(message, arg);
            }
        }

        /// <summary>
        /// Adjusts all screens to adapt to resizing
        /// </summary>
        private static void windowResized(object sender, EventArgs e) {
#if !DEBUG
            // If your game window is minimized, the Game.Window.ClientBounds.Width/Height becomes zero,
            // this causes RT creations fails (crash) if RTs are allocated based on window's width.
            // So, always make sure the window is not minimized before doing any FrameBuffer layouts, etc.
            if (window.ClientBounds.Width != 0 && window.ClientBounds.Height != 0) {
#endif
                foreach (Screen screen in screens) {
                    screen.windowResized();
                }
#if !DEBUG
            }
#endif
        }

        /// <summary>
        /// Gets the size of the window.
        /// </summary>
        /// <returns>Size fo the window in a Vector 2</returns>
        public static Vector2 getWindowSize() {
            return new Vector2(window.ClientBounds.Width, window.ClientBounds.Height);
        }

        /// <summary>
        /// Removes a user from the base class. The screens drop its slot, so every later user's id
        /// moves down one with its slot, and the ids stay 0 to count - 1 for the next to join.
        /// </summary>
        public static void removeUser(User user) {
            if (users.Contains(user)) {
                users.remove(user);
                inputinactive.add(user.input);
                foreach (Screen screen in screens) {
                    screen.userRemoved(user);
                }
                foreach (User other in users) {
                    if (other.id > user.id)
                        other.id--;
                }
            }
        }

        public static void clearAllInputs() {
            foreach (User user in users) {
                removeUser(user);
            }
        }

        /// <summary>
        /// Updates the top level screens.
        /// </summary>
        /// <returns>Exit value</returns>
        public static bool update(long ms) {
            Queue<Screen> screensdeleted = screens.commit();
            while (screensdeleted.Count > 0) {
                screensdeleted.Dequeue().delete();
            }

            // Process Input
            foreach (Input input in inputinactive) {
                input.update();
                if(input.input.getDigitalState(Input_Digital.Start) == Input_Digital_State.press) {
                    User user = new User(users.count, input);
                    if (screens.peek().allowNewUser(user)) {
                        users.add(user);
                        inputinactive.remove(input);
                        foreach (Screen screen in screens) {
                            screen.userAdded(user);
                        }
                    }
                }
            }

            foreach (User user in users) {
                user.update();
            }

            foreach (User user in users) {
                screens.peek().sendInput(user.id, user.getInput());
            }

            screens.peek().update(ms);
            
            return exit;
        }

        /// <summary>
        /// Draws the visible screens.
        /// </summary>
        /// <param name="s">SpriteBatch for drawing</param>
        public static void draw(SpriteBatch s) {
            for (int i = 0; i < screens.count; i++) {
                screens.ElementAt(i).draw(s);
            }

            graphics.GraphicsDevice.SetRenderTarget(null);
            graphics.GraphicsDevice.Clear(Color.Black);
            for (int i = screens.count - 1; i >= 0; i--) { 
                screens.ElementAt(i).drawSelf(s);
            }
        }

        /// <summary>
        /// Exits the game.
        /// </summary>
        public static void exitGame() {
            exit = true;
        }
    }
}
