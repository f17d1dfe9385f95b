/*
 * Runs the main play screen of a management game: the player walks an avatar around a tiled street
 * map, and stepping onto one of four hotspots either opens a screen for a business or asks whether
 * to end the turn. LoadContent loads the textures first and then sizes the collision, hotspot and
 * panel rectangles from them, and that must be done before any input is handled. On each frame
 * Update fills in default manager data and steps the pause fade, HandleInput moves the avatar with
 * wall sliding and can start a turn, and Draw repaints the map, buildings and status text from the
 * texture sizes. A turn, started either by the T key or by accepting the office prompt, goes
 * through RulesEngine.MakeTurn on the shared Manager, and reaching the turn limit shows an end
 * message that leads back to the main menu.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using ManagerGame.GameSavingLogic;
using ManagerGame.Screens;
#endregion

namespace ManagerGame
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Created lazily in LoadContent and owns every font, texture and sound loaded below, so
        /// UnloadContent can release them all at once.
        /// </summary>
        ContentManager content;
        SpriteFont gameFont;

        Vector2 enemyPosition = new Vector2(100, 100);

        /// <summary>
        /// Top-left of the avatar sprite; the collision and hotspot tests add fixed pixel offsets
        /// to it to get a point or a small box near the sprite's lower part.
        /// </summary>
        Vector2 playerPosition = new Vector2(100, 80);

        Random random = new Random();
        /// <summary>
        /// Candidate position for the current step; HandleInput builds it and checkRectangle reads
        /// it as a field, so it must be set before checkPassability is called.
        /// </summary>
        Vector2 movement;
        Texture2D playerAvatar;
        Rectangle playerRectangle;

        Texture2D road;
        Texture2D sideWalk;
        Texture2D house;
        Texture2D intersection;
        Texture2D roadV;
        Texture2D roadVF;
        Texture2D barBuilding;
        Texture2D barFix;
        /// <summary>
        /// Recomputed at the start of every Draw and then shifted 28 pixels right to place the
        /// overlay texture; the pimp, drug and office positions follow the same pattern.
        /// </summary>
        Vector2 barPosition;
        
        /// <summary>
        /// 16x16 hotspot; standing in it opens the input screen for the pub business.
        /// </summary>
        Rectangle barRectangle;
        Texture2D pimpBuilding;
        Texture2D pimpFix;
        Vector2 pimpPosition;
        
        Rectangle pimpRectangle;
        Texture2D drugBuilding;
        Texture2D drugFix;
        Vector2 drugPosition;
        
        Rectangle drugRectangle;
        Texture2D officeBuilding;
        Texture2D officeFix;
        Vector2 officePosition;
        
        /// <summary>
        /// Standing in this hotspot brings up the prompt that asks whether to end the turn.
        /// </summary>
        Rectangle officeRectangle;

        /// <summary>
        /// Fade amount between 0 and 1 for when another screen covers this one; Update steps it and
        /// Draw reads it.
        /// </summary>
        float pauseAlpha;

        //info screen at the bottom of the window
        Texture2D infoScreen;
        /// <summary>
        /// Set by CreateInfoScreenRectangle to the bottom quarter of the viewport; its Y value also
        /// caps how far down the avatar may walk.
        /// </summary>
        Rectangle infoScreenRectangle = new Rectangle();
        Vector2 infoScreenPosition;

        /// <summary>
        /// Blocked areas, filled by CreateHouses from the house texture size; checkPassability
        /// refuses any step whose foot box overlaps one of them.
        /// </summary>
        Rectangle houses1;
        Rectangle houses2;
        Rectangle houses3;
        Rectangle houses4;
        Rectangle houses5;
        Rectangle houses6;
        Rectangle houses7;
        Rectangle houses8;
        Rectangle houses9;
        Rectangle houses10;
        Rectangle houses11;
        Rectangle houses12;
        Rectangle houses13;
        Rectangle houses14;

        //manager data
        private Manager manager;
        /// <summary>
        /// Holds the storage selector call; both the loading constructor and the L key use it.
        /// </summary>
        IAsyncResult result;

        SoundEffect managerGoing;
        /// <summary>
        /// One reusable instance lets HandleInput pause and resume the footsteps on each frame
        /// instead of starting new, overlapping playbacks.
        /// </summary>
        SoundEffectInstance managerGoingInstance;

        SoundEffect casher;
        SoundEffectInstance casherInstance;

        /// <summary>
        /// Set only when loading a saved game fails; Update shows it once and then clears it.
        /// </summary>
        MessageBoxScreen loadFailedMessageBox;

        /// <summary>
        /// Read once when the screen is built; a turn counter at or past this value ends the game.
        /// </summary>
        int maxTurns = Options.TurnsAtStart;
        /// <summary>
        /// Counts consecutive Update frames with T held and drops back to 0 on release; a turn
        /// started by key runs only while the counter is below 2, so holding T does not run a turn
        /// on every frame.
        /// </summary>
        int TurnKeyTicker = 0;
        #endregion

        #region Initialization

        /// <summary>
        /// Starts a new game on the shared Manager instance and sets the fade-in and fade-out
        /// times.
        /// </summary>
        public GameplayScreen()
        {
            manager = Manager.Instance;
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Loads a saved game when managerLoadedFromMemory is true; otherwise it only takes the
        /// shared Manager, and unlike the default constructor it sets no transition times.
        /// </summary>
        public GameplayScreen(bool managerLoadedFromMemory , string gameName)
        {
            manager = Manager.Instance;
            //when continue with loading game , this consturcture is called instead of default one
            if (managerLoadedFromMemory)
            {
                // BeginShowSelector is asynchronous, so the device is taken once it has completed.
                result =
                    StorageDevice.BeginShowSelector(
                    PlayerIndex.One, null, null);
                // Blocks the calling thread until the storage selector finishes, so the load runs
                // synchronously during construction.
                result.AsyncWaitHandle.WaitOne();
                if (result.IsCompleted)
                {
                    StorageDevice device =
                        StorageDevice.EndShowSelector(result);

                    // A null return means the load failed; the branches below either register the
                    // loaded data or fall back to the shared instance.
                    manager = GameSaver.LoadManagerData(device, gameName);

                    if (manager != null)
                    {   
                        Manager.SetManager(manager);
                    }
                    else
                    {
                        string message = "Sorry! Loading game failed. :(";
                        // The screen has no ScreenManager yet, so Update adds the message box, and the
                        // game goes on with the shared manager.
                        loadFailedMessageBox = new MessageBoxScreen(message ,false);
                        manager = Manager.Instance;
                    }
                    


                }
            }
            
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The ContentManager is built only on the first load, so a later LoadContent call
            // reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Textures must be loaded first, because the hotspot, collision and avatar rectangles
            // below are all sized from them.
            LoadAllContent();    

            CreateRectanglesForInteraction();

            playerRectangle = new Rectangle((int)playerPosition.X, (int)playerPosition.Y + 24, playerAvatar.Width, 8);
            CreateHouses();
            // ResetElapsedTime tells the game loop not to count the loading and sleeping time as
            // elapsed, so it does not run a burst of catch-up updates once play starts.
            Thread.Sleep(300);
            ScreenManager.Game.ResetElapsedTime();
            // Must run before the first HandleInput, which uses the panel's top edge as the lower
            // walking limit.
            CreateInfoScreenRectangle();
        }

        private void CreateInfoScreenRectangle()
        {
            infoScreenRectangle.X = 0;
            // For a 600-pixel-high viewport this gives Y = 450 and, two lines below, Height = 150,
            // which is the bottom quarter.
            infoScreenRectangle.Y = ScreenManager.GraphicsDevice.Viewport.Height - ScreenManager.GraphicsDevice.Viewport.Height / 4;
            infoScreenRectangle.Width = ScreenManager.GraphicsDevice.Viewport.Width;
            infoScreenRectangle.Height = ScreenManager.GraphicsDevice.Viewport.Height / 4;
        }

        /// <summary>
        /// Builds the 14 blocked rectangles in three rows at Y 0, 224 and 352, all measured from
        /// the house texture; the gaps between them are where the avatar can walk.
        /// </summary>
        private void CreateHouses()
        {

            houses1 = new Rectangle(0, 0, house.Width + 29, house.Height);
            houses2 = new Rectangle(house.Width + 49, 0, house.Width * 10 - 20, house.Height);
            // The width is chosen so that this block ends exactly at house.Width * 14, the left
            // edge of the vertical road that leaveVRoadOpen leaves undrawn; houses4 and houses8
            // start at house.Width * 16, on the road's far side.
            houses3 = new Rectangle(house.Width * 11 + 49, 0, house.Width * 14 - (house.Width * 11 + 49), house.Height);
            houses4 = new Rectangle(house.Width * 16, 0, house.Width * 2, house.Height);
            houses5 = new Rectangle(0, 224, house.Width, house.Height);
            houses6 = new Rectangle(96, 224, house.Width + 29, house.Height);
            houses7 = new Rectangle(house.Width * 2 + 79, 224, house.Width * 6 + 18, house.Height);
            houses8 = new Rectangle(house.Width * 16, 224, house.Width * 2, house.Height);
            houses9 = new Rectangle(0, 352, house.Width * 14, house.Height);          
            houses10 = new Rectangle(house.Width * 16, 352, 29, house.Height);
            houses11 = new Rectangle(house.Width * 16 + 47, 352, 64, house.Height);
            // houses12 and houses13 overlap other blocks and are only 32 pixels high; the overlaps
            // change nothing, since a step is blocked as soon as it hits any one rectangle.
            houses12 = new Rectangle(house.Width * 16, 352, house.Width * 2, 32);
            houses13 = new Rectangle(96, 224, house.Width * 3, 32);
            houses14 = new Rectangle(house.Width * 10, 224, house.Width * 4, house.Height);
        }

        /// <summary>
        /// Places each 16x16 hotspot 30 pixels right of the X where Draw puts its building; for the
        /// bar, pimp and drug buildings it also sits 66 pixels below their drawn Y, using the same
        /// texture-based offsets.
        /// </summary>
        private void CreateRectanglesForInteraction()
        {

            barRectangle = new Rectangle(house.Width * 11 + 30, 66, 16, 16);
            pimpRectangle = new Rectangle(house.Width * 16 + 30, 2 * house.Height + road.Height + 3 * sideWalk.Height + 66, 16, 16);
            drugRectangle = new Rectangle(house.Width * 2 + sideWalk.Width + 30, house.Height + road.Height + sideWalk.Height * 2 + 66, 16, 16);
            officeRectangle = new Rectangle(house.Width + 30, 66, 16, 16);

        }

        /// <summary>
        /// Loads every asset by its content path; CreateInstance comes last because it needs the
        /// sounds already loaded.
        /// </summary>
        private void LoadAllContent()
        {
            gameFont = content.Load<SpriteFont>("Fonts\\gamefont");

            infoScreen = content.Load<Texture2D>("Images\\blue");

            //Loading Texture2Ds
            playerAvatar = content.Load<Texture2D>("Images\\dude");
            road = content.Load<Texture2D>("Images\\roadTile");
            sideWalk = content.Load<Texture2D>("Images\\sidewalk");
            house = content.Load<Texture2D>("Images\\house");

            barBuilding = content.Load<Texture2D>("Images\\bar");
            pimpBuilding = content.Load<Texture2D>("Images\\pimp");
            drugBuilding = content.Load<Texture2D>("Images\\drugs");


            intersection = content.Load<Texture2D>("Images\\intersection");
            roadV = content.Load<Texture2D>("Images\\roadTileV");
            roadVF = content.Load<Texture2D>("Images\\roadTileVFill");

            barFix = content.Load<Texture2D>("Images\\barFix");
            pimpFix = content.Load<Texture2D>("Images\\pimpFix");
            drugFix = content.Load<Texture2D>("Images\\drugsFix");
            officeBuilding = content.Load<Texture2D>("Images\\office");
            officeFix = content.Load<Texture2D>("Images\\officeFix");

            //Loading SoundEffect again
            managerGoing = content.Load<SoundEffect>("Audio\\running_1");
            casher = content.Load<SoundEffect>("Audio\\bell");
            //Creating InstanceSturture
            managerGoingInstance = managerGoing.CreateInstance();
            casherInstance = casher.CreateInstance();
        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases everything this screen's ContentManager loaded, including the sound effects
            // behind the two sound instances.
            content.Unload();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen, so the base screen logic never sees this
            // screen as covered; the real flag is still used below to drive pauseAlpha.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Clearing the field right after adding the box keeps it from being added again on the
            // next frame.
            if (loadFailedMessageBox != null)
            {
                ScreenManager.AddScreen(loadFailedMessageBox, null);
                loadFailedMessageBox = null;
            }

            // Reads the keyboard directly instead of through InputState, so it counts frames for
            // the whole keyboard no matter which player controls the screen.
            if (Keyboard.GetState().IsKeyDown(Keys.T))
            {
                TurnKeyTicker++;
            }
            else
                TurnKeyTicker = 0;

            //initializing values in manager
            if (manager.Money == null)
            {
                // Each value is filled only while it is still null, so any values already present,
                // such as those from a loaded game, are kept.
                manager.Money = Options.MoneyAtStart;
            }
            if (manager.BusinessList == null)
            {
                //adding business to business list
                manager.BusinessList = new List<Business>();
                // One business of each type is created; the hotspot handlers in HandleInput look
                // them up by CompanyType and would pass null to UserInputScreen if a type were
                // missing.
                Business bar = new Business();
                Business drugJoint = new Business();
                Business pimpCave = new Business();
                bar.CompanyType = BusinessType.Pub;
                drugJoint.CompanyType = BusinessType.DrugJoint;
                pimpCave.CompanyType = BusinessType.PimpCave;
                manager.BusinessList.Add(bar);
                manager.BusinessList.Add(drugJoint);
                manager.BusinessList.Add(pimpCave);
            }

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);

            if (IsActive)
            {
                Vector2 pos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 -
                    gameFont.MeasureString("Insert Gameplay Here").X / 2, 200);
                enemyPosition = Vector2.Lerp(enemyPosition, pos, .01f);

                // calculating the info panels' coordinates
                infoScreenPosition.X = ScreenManager.GraphicsDevice.Viewport.Width - infoScreen.Height;
                infoScreenPosition.Y = 150;
            }
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // playerIndex above comes from ControllingPlayer.Value, which throws when no
            // controlling player is set, so this screen must be added with one.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                // Otherwise move the player position.
                movement = playerPosition;
                // movementMem and memory both start at the position before this step; memory keeps
                // it so the collision fallback below can undo one axis.
                var movementMem = movement;
                var memory = movement;

                // The footstep sound is paused on every frame and resumed only by an arrow key
                // that actually moves the avatar, so it plays only while walking.
                managerGoingInstance.Pause();
                if (keyboardState.IsKeyDown(Keys.H) || keyboardState.IsKeyDown(Keys.OemQuestion) ) {
                    ScreenManager.AddScreen(new Screens.HelpScreen(), ControllingPlayer);
                }
                // The limits are tested against the position before this step, and each arrow adds
                // 4 pixels, so holding two arrows moves the avatar diagonally by 4 on each axis.
                if (keyboardState.IsKeyDown(Keys.Left) && playerPosition.X > 0)
                {
                    managerGoingInstance.Play();
                    movement.X -= 4;
                }
                if (keyboardState.IsKeyDown(Keys.Right) && playerPosition.X < ScreenManager.GraphicsDevice.Viewport.Width - playerAvatar.Width)
                {
                    managerGoingInstance.Play();
                    movement.X += 4;
                }
                if (keyboardState.IsKeyDown(Keys.Up) && playerPosition.Y > 0)
                {
                    managerGoingInstance.Play();
                    movement.Y -= 4;
                }
                // The lower limit is the top of the info panel minus the avatar's height, which
                // keeps the sprite above the panel.
                if (keyboardState.IsKeyDown(Keys.Down) && playerPosition.Y < infoScreenRectangle.Y - playerAvatar.Height)
                {
                    managerGoingInstance.Play();
                    movement.Y += 4;
                }

                // A hit moves the candidate 10 pixels down before the screen opens, so that, if
                // the spot below is passable, the avatar leaves the 16-pixel hotspot and the
                // screen does not reopen on the next frame.
                if (checkHotSpot(barRectangle))
                {
                    managerGoingInstance.Pause();
                    movement.Y += 10;
                    Business pub = null;
                    // If several businesses share a type the last one wins; if none match, pub
                    // stays null.
                    foreach (var business in manager.BusinessList)
                    {
                        if (business.CompanyType == BusinessType.Pub)
                        {
                            pub = business;
                            
                        }
                    }
                    ScreenManager.AddScreen(new UserInputScreen(pub,manager), ControllingPlayer);
                }

                if (checkHotSpot(pimpRectangle))
                {
                    managerGoingInstance.Pause();
                    movement.Y += 10;
                    Business pimpCave = null;
                    foreach (var business in manager.BusinessList)
                    {
                        if (business.CompanyType == BusinessType.PimpCave)
                        {
                            pimpCave = business;
                        }
                    }
                    ScreenManager.AddScreen(new UserInputScreen(pimpCave, manager), ControllingPlayer);
                }

                if (checkHotSpot(drugRectangle))
                {
                    managerGoingInstance.Pause();
                    movement.Y += 10;
                    Business drugJoint = null;
                    foreach(var business in manager.BusinessList)
                    {
                        if (business.CompanyType == BusinessType.DrugJoint)
                        {
                            drugJoint = business;
                        }
                    }
                    ScreenManager.AddScreen(new UserInputScreen(drugJoint, manager), ControllingPlayer);
                }

                //end turn and diplay incomes/danger after turn

                if (checkHotSpot(officeRectangle))
                {
                    managerGoingInstance.Pause();
                    movement.Y += 10;
                    // Check that the user truly wants to end the turn by presenting a message box
                    MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to end the turn?", true);
                    // The turn itself runs in ConfirmEndTurnMessageBoxAccepted, and only after the
                    // player accepts the prompt.
                    confirmExitMessageBox.Accepted += ConfirmEndTurnMessageBoxAccepted;
                    ScreenManager.AddScreen(confirmExitMessageBox, null);

                }
                // The keyboard is read directly here, and the TurnKeyTicker check limits the turn
                // to the first frames of a press.
                if (Keyboard.GetState().IsKeyDown(Keys.T) && TurnKeyTicker < 2)
                {
                    RulesEngine rules = new RulesEngine();
                    
                    // oldMoney first holds the balance before the turn and is then reused for the
                    // change, rounded to two places; a balance of 100 before and 112.5 after gives
                    // 12.5.
                    double oldMoney = (double)manager.Money;
                    var busted = rules.MakeTurn(manager);
                    oldMoney = Math.Round(((double)manager.Money - oldMoney), 2);
                    // The end check runs before the bust penalty below adds 3 turns, so those
                    // extra turns count against the limit only at the next turn's check.
                    if(manager.TurnCounter>= maxTurns)
                        endingTheGame(manager);

                    //busted msg
                    if (busted)
                    {
                        // Takes back this turn's change, so after a bust the balance is back at
                        // its value before the turn, apart from the rounding.
                        manager.Money -= oldMoney;

                        string msg1 = "You get caught doing illegal stuff, you have to stay in prison for 3 days!\nYou are unable to collect your incomes during this time";
                        MessageBoxScreen confirmBusted = new MessageBoxScreen(msg1, false);
                        ScreenManager.AddScreen(confirmBusted, null);

                        // Adds 3 to TurnCounter on top of whatever MakeTurn changed.
                        manager.TurnCounter +=3;
                    }
                    else
                    {
                        //monthly msg
                        string msg = "You made " + oldMoney + " euros this turn.";
                        MessageBoxScreen confirmTurn = new MessageBoxScreen(msg, false);
                        casherInstance.Play();
                        ScreenManager.AddScreen(confirmTurn, null);
                    }
                }
                //LOAD ): saves data
                if(keyboardState.IsKeyDown(Keys.L))
                {
                    // Blocks until the storage selector completes, then writes the names of the
                    // saved games to debug output; nothing is loaded here, and the check is made
                    // on every frame that L is down.
                    result =
                    StorageDevice.BeginShowSelector(
                    PlayerIndex.One, null, null);
                    result.AsyncWaitHandle.WaitOne();
                    if (result.IsCompleted)
                    {
                        StorageDevice device =
                            StorageDevice.EndShowSelector(result);

                        string[] files = GameSaver.GetAListOfSavedGameFiles(device);

                        foreach (var file in files)
                        {
                            System.Diagnostics.Debug.WriteLine(file);
                        }
                    }
                }

                //more or less Game logic

                Vector2 thumbstick = gamePadState.ThumbSticks.Left;


                // The left stick adds to the keyboard step; its Y value is subtracted because
                // pushing the stick up gives a positive value while screen Y grows downward.
                movement.X += thumbstick.X;
                movement.Y -= thumbstick.Y;

                //hitbox check

                if (checkPassability())
                    playerPosition = movement;
                else
                {
                    // The full step was blocked, so the code first keeps only the vertical part by
                    // restoring X, and if that is still blocked it keeps only the horizontal part
                    // by restoring Y; if both fail the avatar stays where it is. This lets it
                    // slide along walls: pressing Up and Left against a wall on the left still
                    // moves it up.
                    movementMem = movement;
                    movement.X = memory.X;
                    if (checkPassability())
                        playerPosition = movement;
                    else
                    {
                        movement = movementMem;
                        movement.Y = memory.Y;
                        if (checkPassability())
                            playerPosition = movement;
                    }
                }
            }
        }

        /// <summary>
        /// Tests a single point, 8 pixels right of and 24 pixels below the avatar's top-left, for
        /// lying strictly inside the hotspot; a point on an edge does not count.
        /// </summary>
        private bool checkHotSpot(Rectangle hotSpot)
        {
            if (playerPosition.X + 8 < hotSpot.Right && playerPosition.X + 8 > hotSpot.Left && playerPosition.Y + 24 < hotSpot.Bottom && playerPosition.Y + 24 > hotSpot.Top)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when the candidate foot box overlaps none of the 14 blocked rectangles; all
        /// fourteen are listed by hand, so a new blocked area has to be added here as well.
        /// </summary>
        private bool checkPassability()
        {
            if (checkRectangle(houses1) && checkRectangle(houses2) && checkRectangle(houses3) && checkRectangle(houses4) && checkRectangle(houses5) && checkRectangle(houses6) && checkRectangle(houses7) && checkRectangle(houses8) && checkRectangle(houses9) && checkRectangle(houses10) && checkRectangle(houses11) && checkRectangle(houses12) && checkRectangle(houses13) && checkRectangle(houses14))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false on overlap; the foot box spans X+2 to X+10 and Y+24 to Y+32 of movement,
        /// and because the comparisons are strict, merely touching an edge is allowed.
        /// </summary>
        private bool checkRectangle(Rectangle check)
        {
            if (movement.X + 2 < check.Right && movement.X + 10 > check.Left && movement.Y + 24 < check.Bottom && movement.Y + 32 > check.Top)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {


            // The building positions are rebuilt on every frame from the texture sizes, which also
            // undoes the 28-pixel shifts made further down.
            barPosition = new Vector2(
                house.Width * 11, 0);
            officePosition = new Vector2(house.Width, -32);
            pimpPosition = new Vector2(
                house.Width * 16,
                2 * house.Height + road.Height + 3 * sideWalk.Height);
            drugPosition = new Vector2(
                house.Width * 2 + sideWalk.Width,
                house.Height + road.Height + sideWalk.Height * 2);

            // Only the color target is cleared; the depth and stencil values passed are not
            // applied.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

          

            spriteBatch.Begin();
            drawBackground(spriteBatch);
            // Each building is drawn first, then its position moves 28 pixels right, where its
            // overlay goes.
            spriteBatch.Draw(barBuilding, barPosition, Color.White);
            barPosition.X += 28;
            spriteBatch.Draw(pimpBuilding, pimpPosition, Color.White);
            pimpPosition.X += 28;
            spriteBatch.Draw(drugBuilding, drugPosition, Color.White);
            drugPosition.X += 28;
            spriteBatch.Draw(officeBuilding, officePosition, Color.White);
            officePosition.X += 28;
            
            // The avatar is drawn between the buildings and their overlays, so the overlay
            // textures are painted over it.
            spriteBatch.Draw(playerAvatar, playerPosition, Color.White);
            
            spriteBatch.Draw(drugFix, drugPosition, Color.White);
            spriteBatch.Draw(barFix, barPosition, Color.White);
            spriteBatch.Draw(pimpFix,pimpPosition, Color.White);
            spriteBatch.Draw(officeFix, officePosition, Color.White);
            
            // The panel is stretched to infoScreenRectangle and drawn after the map, covering its
            // bottom quarter.
            spriteBatch.Draw(infoScreen, infoScreenRectangle, Color.White);

            
            Vector2 infoPosition = new Vector2(100, 580);
            
                // The goal shown is ten times the starting money, the same figure endingTheGame
                // compares against.
                string info = "Money: " + Math.Round((double)manager.Money,2) +
                    "     [Your goal is: " + Options.MoneyAtStart*10 + "]         * = Special treatment on" +
                    "\nTurns: " + manager.TurnCounter + "/" + maxTurns + "                                             Press H for Help" +
                     "\nRisk of getting caught is ";
                // The risk text comes from the static RulesEngine._totalRisk: below -1.0 reads
                // very high, below -0.4 reads average, and anything else reads zero, so -0.7 reads
                // average.
                if (RulesEngine._totalRisk<-1.0)
                    info += "very high";
                else if (RulesEngine._totalRisk < -0.4)
                    info += "average";
                else
                {
                    info += "zero";
                }
                spriteBatch.DrawString(gameFont, info, infoPosition, Color.SteelBlue);
               
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // When TransitionAlpha is 1 and pauseAlpha is 1 this gives Lerp(0, 1, 0.5) = 0.5,
                // so a paused game is only half darkened; a lower TransitionAlpha raises the
                // starting value toward 1.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        /// <summary>
        /// Paints the map row by row from the top, with each row laid out as houses, sidewalk, road
        /// and sidewalk, then draws the vertical road and its intersections at house.Width * 14
        /// over it. The positions are passed as Vector2 values, which are copies, so the helpers
        /// never move the caller's variables; this method moves housePos, sideW1P and roadV1P
        /// itself between calls.
        /// </summary>
        private void drawBackground(SpriteBatch spriteBatch)
        {

            Vector2 roadV1P = new Vector2(0, house.Height + sideWalk.Height);
            Vector2 sideW1P = new Vector2(0, house.Height);
            Vector2 housePos = new Vector2(0, 0);
            // The first house is drawn at X 0 and drawing resumes two house widths later, which
            // leaves a one-house gap.
            spriteBatch.Draw(house, housePos, Color.White); housePos.X += house.Width * 2;
            drawLeftToRight(spriteBatch, housePos, house, house.Width * 11);
            housePos.X = house.Width * 12;
            leaveVRoadOpen(spriteBatch, housePos, house, ScreenManager.GraphicsDevice.Viewport.Width);



            //------------------------------------------------------------------
            leaveVRoadOpen(spriteBatch, sideW1P, sideWalk, ScreenManager.GraphicsDevice.Viewport.Width);

            leaveVRoadOpen(spriteBatch, roadV1P, road, ScreenManager.GraphicsDevice.Viewport.Width);

            sideW1P.Y = roadV1P.Y + road.Height;
            leaveVRoadOpen(spriteBatch, sideW1P, sideWalk, ScreenManager.GraphicsDevice.Viewport.Width);

            housePos.X = 0;
            housePos.Y = sideW1P.Y + sideWalk.Height;
            spriteBatch.Draw(house, housePos, Color.White);

            sideW1P.Y = housePos.Y;
            sideW1P.X = house.Width;
            housePos.X = housePos.X + house.Width + sideWalk.Width;
            // drawAlley fills one house height with sidewalk tiles going downward, here in the gap
            // between the first and second houses of this row.
            drawAlley(spriteBatch, sideW1P, sideW1P);

            spriteBatch.Draw(house, housePos, Color.White); housePos.X += house.Width * 2;
            drawLeftToRight(spriteBatch, housePos, house, house.Width * 9 + sideWalk.Width);



            sideW1P.X = house.Width * 9 + sideWalk.Width;
            drawAlley(spriteBatch, sideW1P, sideW1P);


            housePos.X = house.Width * 10;
            leaveVRoadOpen(spriteBatch, housePos, house, ScreenManager.GraphicsDevice.Viewport.Width);


            //----------------------------------------------------------------------------------
            sideW1P.Y = housePos.Y + house.Height;
            sideW1P.X = 0;
            leaveVRoadOpen(spriteBatch, sideW1P, sideWalk, ScreenManager.GraphicsDevice.Viewport.Width);

            housePos.X = 0;
            housePos.Y = sideW1P.Y + sideWalk.Height;

            // With a right border of house.Width * 16, the second pass inside leaveVRoadOpen
            // starts at that border and draws nothing, so only the part left of the road is drawn;
            // drawing resumes at house.Width * 17.
            leaveVRoadOpen(spriteBatch, housePos, house, house.Width * 16);

            housePos.X = house.Width * 17;

            drawLeftToRight(spriteBatch, housePos, house, ScreenManager.GraphicsDevice.Viewport.Width);

            sideW1P.Y = housePos.Y + house.Height;
            leaveVRoadOpen(spriteBatch, sideW1P, sideWalk, ScreenManager.GraphicsDevice.Viewport.Width);

            roadV1P.Y = sideW1P.Y + sideWalk.Height;
            leaveVRoadOpen(spriteBatch, roadV1P, road, ScreenManager.GraphicsDevice.Viewport.Width);

            sideW1P.Y = roadV1P.Y + road.Height;
            leaveVRoadOpen(spriteBatch, sideW1P, sideWalk, ScreenManager.GraphicsDevice.Viewport.Width);


            sideW1P.X = house.Width * 14;
            sideW1P.Y = 0;
            // The vertical road is drawn in pieces in the column that leaveVRoadOpen skipped: a
            // top segment, an intersection, a middle segment, a row of sidewalk and road fill, a
            // lower segment, and a second intersection.
            drawVertRoad(spriteBatch, sideW1P, sideW1P);

            roadV1P.X = sideW1P.X;
            roadV1P.Y = sideWalk.Height * 3;
            spriteBatch.Draw(intersection, roadV1P, Color.White);

            sideW1P.Y += (intersection.Height + sideWalk.Height * 3);



            drawVertRoad(spriteBatch, sideW1P, sideW1P);
            sideW1P.Y += sideWalk.Height * 3;
            spriteBatch.Draw(sideWalk, sideW1P, Color.White);
            sideW1P.X += sideWalk.Width;
            spriteBatch.Draw(roadVF, sideW1P, Color.White);
            sideW1P.X += roadVF.Width;
            spriteBatch.Draw(sideWalk, sideW1P, Color.White);

            

            sideW1P.X-= sideWalk.Width *3;
            sideW1P.Y += roadVF.Height;
            drawVertRoad(spriteBatch, sideW1P, sideW1P);
            roadV1P.Y = sideW1P.Y + sideWalk.Height * 3;
            spriteBatch.Draw(intersection, roadV1P, Color.White);

        }
        /// <summary>
        /// Tiles from position up to house.Width * 14, skips the next two house widths for the
        /// vertical road, then continues to rightBorder. The skip is counted from where the first
        /// pass stopped, so it lines up with the road only when the tiles reach exactly house.Width
        /// * 14, as they do for a row that starts at 0.
        /// </summary>
        private void leaveVRoadOpen(SpriteBatch spriteBatch, Vector2 position,
            Texture2D texture, int rightBorder)
        {

            position.X = drawLeftToRight(spriteBatch, position, texture, house.Width * 14);
            position.X += house.Width * 2;
            drawLeftToRight(spriteBatch, position, texture, rightBorder);

        }

        /// <summary>
        /// Draws one segment of the vertical road: a sidewalk column one house high, roadVF with
        /// roadV below it, and a second sidewalk column to the right that starts again at the top Y
        /// taken from posMem.
        /// </summary>
        private void drawVertRoad(SpriteBatch spriteBatch, Vector2 position, Vector2 posMem)
        {
            drawAlley(spriteBatch, position, position);


            position.X += sideWalk.Width;


            spriteBatch.Draw(roadVF, position, Color.White);
            position.Y += roadVF.Height;

            spriteBatch.Draw(roadV, position, Color.White);
            position.X += roadV.Width;
            position.Y = posMem.Y;
            drawAlley(spriteBatch, position, position);

        }
        /// <summary>
        /// Tiles the texture rightward while the next tile's left edge is left of rightBorder and
        /// returns the X after the last tile, which may pass the border; with 32-wide tiles
        /// starting at 0 and a border of 100 it draws at 0, 32, 64 and 96 and returns 128. A start
        /// already at or past the border draws nothing and returns the start.
        /// </summary>
        private float drawLeftToRight(SpriteBatch spriteBatch,
            Vector2 position, Texture2D texture, int rightBorder)
        {
            while (position.X < rightBorder)
            {
                spriteBatch.Draw(texture, position, Color.White);
                position.X += texture.Width;
            }

            return position.X;
        }

        /// <summary>
        /// Stacks sidewalk tiles downward from position and stops once the next tile would start a
        /// full house height below startPoint.
        /// </summary>
        private void drawAlley(SpriteBatch spriteBatch, Vector2 position,
            Vector2 startPoint)
        {
            while (position.Y < startPoint.Y + house.Height)
            {
                spriteBatch.Draw(sideWalk, position, Color.White);
                position.Y += sideWalk.Height;
            }

        }


        #endregion

        /// <summary>
        /// Runs the same turn sequence as the T key in HandleInput once the end-turn prompt is
        /// accepted: MakeTurn, then the end check, then either the bust penalty or the income
        /// message with the register sound.
        /// </summary>
        void ConfirmEndTurnMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {

            

            RulesEngine rules = new RulesEngine();
                    
            double oldMoney = (double)manager.Money;
            var busted = rules.MakeTurn(manager);
            oldMoney = Math.Round(((double)manager.Money - oldMoney), 2);
            if (manager.TurnCounter >= maxTurns)
                endingTheGame(manager);

            //busted msg
            if (busted)
            {
                manager.Money -= oldMoney;

                string msg1 = "You get caught doing illegal stuff, you have to stay in prison for 3 days!\nYou are unable to collect your incomes during this time";
                MessageBoxScreen confirmBusted = new MessageBoxScreen(msg1, false);
                ScreenManager.AddScreen(confirmBusted, null);

                // As with the T key, the 3 penalty turns are added after the end check above.
                manager.TurnCounter += 3;
            }
            else
            {
                //monthly msg
                string msg = "You made " + oldMoney + " euros this turn.";
                MessageBoxScreen confirmTurn = new MessageBoxScreen(msg, false);
                casherInstance.Play();
                ScreenManager.AddScreen(confirmTurn, null);
            }
        }
        /// <summary>
        /// Winning needs more than ten times the starting money, so ending exactly on the goal
        /// counts as a failure; accepting the box leads back to the main menu.
        /// </summary>
        private void endingTheGame(Manager manager)
        {
            string message = "You have managed to achieve " + manager.Money;
            if (manager.Money > Options.MoneyAtStart*10)
                message += "\nThat is more than your goal " + 
                    Options.MoneyAtStart*10 + "\ncongratulations job well done!";
            else
                message += "\nThat is not enough, you failed";

            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message, false);
            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            ScreenManager.AddScreen(confirmExitMessageBox, null);
        }
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            
            // Exits this screen first, then passes a background screen and the main menu to
            // LoadingScreen.Load.
            this.ExitScreen();

            LoadingScreen.Load(this.ScreenManager, false, null, new BackgroundScreen(),
                                                           new MainMenuScreen());
        }
    }
}
