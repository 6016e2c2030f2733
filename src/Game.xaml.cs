/*
 * Runs one play session: on each rendering frame while the control has focus, GameLoop steps a
 * status machine from a start banner through play to game over. During play it advances the models
 * in the shared ObjData lists, spawns enemies from data.xml at their frames, settles contacts
 * between player, city, enemies, shots, explosions and ground, then takes queued objects off the
 * lists and the canvas. Score, time, life and level go to text blocks each frame. A lost life
 * updates the high score if beaten, and game over ends with navigation to Title after 60 frames.
 * Sound effects play through short-lived MediaElements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Kimchity.Data;
using Kimchity.Model;
using Kimchity.Helper;
using System.Xml.Linq;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Controls.Primitives;

namespace Kimchity
{
    public partial class Game : UserControl
    {
        /// <summary>
        /// Ceiling for GrazeBonus: at 500 per graze it is reached after 20 grazes with no decay
        /// between them, and a graze made at the cap scores 10000.
        /// </summary>
        const uint GrazeBonusMax = 10000;
        /// <summary>
        /// Milliseconds taken off time each frame, indexed by frame % 6. The six entries sum to 10,
        /// so six frames take 10 ms.
        /// </summary>
        static int[] timeCount =
            {1,2,1,2,2,2};

        /// <summary>
        /// Sound data for PlaySound, read from embedded resources in UserControl_Loaded; PlaySound
        /// chooses one of these streams by SE value.
        /// </summary>
        Stream SoundGrazing;
        Stream SoundShootBullet;
        Stream SoundShootBomb;
        Stream SoundExplosion;
        Stream SoundAigo;
        Stream SoundMansei;
        Stream SoundMinjoku;
        Stream SoundSipparu;

        /// <summary>
        /// Indexes Soundnum and selects a stream in PlaySound; MAX only gives the array size.
        /// </summary>
        public enum SE : int
        {
            Grazing, Bullet, Bomb,
            Minjoku, Aigo, Mansei, Sipparu, Explosion,
            MAX,
        };
        /// <summary>
        /// How many MediaElements of each SE are playing now. PlaySound raises an entry and refuses
        /// once it is 4; me_MediaEnded lowers it again through the element's Tag.
        /// </summary>
        int[] Soundnum = new int[(int)SE.MAX];

        /// <summary>
        /// Frames spent in the current status. Each transition method resets it to 0, and GameLoop
        /// counts it up in start and gameover to time the banners.
        /// </summary>
        int substatus;
        public enum Status : int
        {
            start, normal, gameover,
        };
        /// <summary>
        /// Moves start → normal (BeToNormal after 60 frames) → gameover (BeToTimeover or
        /// BeToGameover); GameLoop runs the play logic only in normal.
        /// </summary>
        Status status;
        /// <summary>
        /// Lives left; set to 0 when the player dies and shown as three digits.
        /// </summary>
        int life;
        int frame;
        /// <summary>
        /// Time left. TimeText reads it as hundredths of a second, so the starting 30000 shows as
        /// 5:00.00.
        /// </summary>
        int time;
        /// <summary>
        /// Real score; score_disp is the value shown, which counts up toward it in GameLoop.
        /// </summary>
        uint score;
        uint score_disp;
        /// <summary>
        /// Kept within 0..666 by the contact checks: non-airplane enemies reaching the city add
        /// their repair, and each explosion over the city takes 2 per frame.
        /// </summary>
        public int level;
        /// <summary>
        /// Set to null by RemoveObjects whenever a Bomb leaves the bullet list.
        /// </summary>
        public Bomb bomb;
        private Ground ground;
        /// <summary>
        /// Shared with the player's MapoTofu model; the finalizer clears it.
        /// </summary>
        public static KeyHandler keyHandler;
        /// <summary>
        /// Index of the next entry in enemyAppearance still waiting to spawn.
        /// </summary>
        private int enemydataIndex;
        private EnemyAppearanceData[] enemyAppearance;
        /// <summary>
        /// False while the control has lost focus; the render handler then skips GameLoop, so
        /// frame, time and every object stand still.
        /// </summary>
        bool isMove = true;
        /// <summary>
        /// Frames left before GrazeBonus starts to fall; each graze sets it back to 6.
        /// </summary>
        private int ElapseDecreaseGrazeBonus;

        /// <summary>
        /// The most recently constructed Game, set in the constructor; RemoveObjects and
        /// CheckPlayerAndCity reach bomb and PlaySound through it.
        /// </summary>
        public static Game Instance;

        public Game(FrameworkElement parent)
        {

            InitializeComponent();
            // A fresh ObjData holds every object list this game uses; it must exist before the
            // player, city and enemies are added to it below.
            ObjData.Instance = new ObjData();

            Instance = this;

            for (int i = 0; i < (int)SE.MAX; ++i)
                Soundnum[i] = 0;
            // ground is the rectangle CheckShotsOnGround tests the player's shots against.
            ground = new Ground();
            bomb = null;

            // The game opens in start with the GameStart banner on LayoutRoot; BeToNormal takes it
            // away after 60 frames.
            status = Status.start;
            display = new Sprite.GameStart();
            LayoutRoot.Children.Add(display);
            substatus = 0;
            GrazeBonus = 0;
            frame = 0;
            time = 30 * 1000;
            score = 0;
            level = 100;
            life = 1;
            enemydataIndex = 0;

            // GameLoop runs from this per-frame event; the game unhooks itself at the end of game
            // over.
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
            this.GotFocus += new RoutedEventHandler(Game_GotFocus);
            this.LostFocus += new RoutedEventHandler(Game_LostFocus);

            // The key handler listens on parent rather than on this control, and is handed to the
            // player model below.
            keyHandler = new KeyHandler(parent);

            ObjData.Instance._mapotofu = new MapoTofu();
            ObjData.Instance._mapotofu.keyHandler = keyHandler;
            // The player begins at (320, 20) and the city at (320, 350); each model is drawn by a
            // sprite built around it.
            ObjData.Instance._mapotofu.position.X = 320;
            ObjData.Instance._mapotofu.position.Y = 20;
            Sprite.MapoTofu Mapo = new Sprite.MapoTofu(ObjData.Instance._mapotofu);
            GameObjectCanvas.Children.Add(Mapo);

            ObjData.Instance._kimchity = new City();
            ObjData.Instance._kimchity.position.X = 320;
            ObjData.Instance._kimchity.position.Y = 350;
            Sprite.City city = new Sprite.City(ObjData.Instance._kimchity);
            GameObjectCanvas.Children.Add(city);
            
            // Each item carries the frame at which an enemy appears. EnemyUpdate walks the array
            // in order and only matches an exact frame, so items must be sorted by frame
            // ascending.
            using(XmlReader reader = XmlReader.Create("data.xml"))
            {
                XElement root = XElement.Load(reader);
                IEnumerable<EnemyAppearanceData> query = from el in root.Elements("item")
                                                         select new EnemyAppearanceData
                                                         {
                                                             // Each attribute cast throws if its attribute is
                                                             // missing, so every item needs all ten; type and
                                                             // side are matched to their enum names without
                                                             // regard to case.
                                                             frame = (int)el.Attribute("flame"),
                                                             type = (EnemyType)Enum.Parse(typeof(EnemyType), (string)el.Attribute("type"), true),
                                                             subtype = (int)el.Attribute("subtype"),
                                                             side = (Side)Enum.Parse(typeof(Side), (string)el.Attribute("side"), true),
                                                             above = (double)el.Attribute("above"),
                                                             speed = (double)el.Attribute("speed"),
                                                             firepos = (double)el.Attribute("firepos"),
                                                             bullet = (int)el.Attribute("bullet"),
                                                             life = (int)el.Attribute("life"),
                                                             ret = (int)el.Attribute("ret"),
                                                         };
                this.enemyAppearance = query.ToArray<EnemyAppearanceData>();
            }
        }
        /// <summary>
        /// Clears the shared ObjData.Instance and keyHandler that the constructor set.
        /// </summary>
        ~Game()
        {
            ObjData.Instance = null;
            keyHandler = null;
        }
        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (!isMove)
                return;
            GameLoop();
        }

        private void MapoTofuUpdate()
        {
            // The player model becomes null once the last life is lost, and from then on it gets
            // no updates.
            if (ObjData.Instance._mapotofu != null)
                ObjData.Instance._mapotofu.Update();
        }
        /// <summary>
        /// Spawns the enemies due at this frame, then runs Update on every enemy, so those just
        /// spawned also move once in this frame.
        /// </summary>
        private void EnemyUpdate()
        {
            // Every item whose frame equals the current frame spawns now, so several items may
            // share a frame. An item whose frame has already passed is never reached, and it
            // blocks all items after it.
            while (enemydataIndex < enemyAppearance.Count()
                && enemyAppearance[enemydataIndex].frame == frame)
            {
                Enemy enemy = null;
                UserControl enemySprite = null;
                switch (enemyAppearance[enemydataIndex].type)
                {
                case EnemyType.Airplane:
                    enemy = new Airplane();
                    enemySprite = new Sprite.Airplane((Airplane)enemy);
                    break;
                case EnemyType.Worker:
                    enemy = new Worker();
                    enemySprite = new Sprite.Worker((Worker)enemy);
                    break;
                case EnemyType.Soldier:
                    enemy = new Soldier();
                    enemySprite = new Sprite.Soldier((Soldier)enemy);
                    break;
                case EnemyType.General:
                    enemy = new General();
                    enemySprite = new Sprite.General((General)enemy);
                    break;
                }
                enemy.SetData(enemyAppearance[enemydataIndex]);
                ObjData.Instance._enemyArray.Add(enemy);
                
                // An enemy starts 20 px outside the chosen edge of the control, at X = -20 or
                // Width + 20.
                if (enemyAppearance[enemydataIndex].side == Side.Left)
                {
                    enemy.position.X = -20;
                }
                else
                {
                    enemy.position.X = this.Width + 20;
                }
                if (enemy is Airplane)
                {
                    // LandRect is the land strip from Game.xaml and 42 puts walkers on the land.
                    // Airplanes sit "above" px higher than that.
                    enemy.position.Y = (this.Height - LandRect.Height - 42) - enemyAppearance[enemydataIndex].above;
                }
                else
                {
                    enemy.position.Y = (this.Height - LandRect.Height - 42);
                }
                GameObjectCanvas.Children.Add(enemySprite);
                ++enemydataIndex;
            }
            foreach (Enemy enemy in ObjData.Instance._enemyArray)
                enemy.Update();
        }
        private void BulletUpdate()
        {
            foreach(Shot bullet in ObjData.Instance._bulletArray)
                bullet.Update();
        }
        private void EnemyBulletUpdate()
        {
            foreach (EnemyBullet bullet in ObjData.Instance._enemybulletArray)
                bullet.Update();
        }
        private void EffectUpdate()
        {
            foreach (Explosion exp in ObjData.Instance._explosionArray)
                exp.Update();
            foreach (Effect eff in ObjData.Instance._effectArray)
                eff.Update();
        }
        private void CityUpdate()
        {
            ObjData.Instance._kimchity.Update();
        }

        /// <summary>
        /// Applies the removals queued during updates and checks, which only queue while their
        /// foreach loops walk the lists. Each queued object leaves both its list and
        /// GameObjectCanvas, then the queue is emptied.
        /// </summary>
        private void RemoveObjects()
        {
            if (ObjData.Instance._enemyArray2remove.Count != 0)
            {
                foreach (Enemy enemy in ObjData.Instance._enemyArray2remove)
                {
                    GameObjectCanvas.Children.Remove(enemy.uielement);
                    ObjData.Instance._enemyArray.Remove(enemy);
                }
                ObjData.Instance._enemyArray2remove.Clear();
            }
            if (ObjData.Instance._bulletArray2remove.Count != 0)
            {
                foreach (Shot bullet in ObjData.Instance._bulletArray2remove)
                {
                    GameObjectCanvas.Children.Remove(bullet.uielement);
                    ObjData.Instance._bulletArray.Remove(bullet);
                    // Removing a Bomb also clears Game.bomb, so that field reads null once its
                    // bomb is gone.
                    if (bullet is Bomb)
                        Game.Instance.bomb = null;

                }
                ObjData.Instance._bulletArray2remove.Clear();
            }
            if (ObjData.Instance._enemybulletArray2remove.Count != 0)
            {
                foreach (EnemyBullet bullet in ObjData.Instance._enemybulletArray2remove)
                {
                    GameObjectCanvas.Children.Remove(bullet.uielement);
                    ObjData.Instance._enemybulletArray.Remove(bullet);
                }
                ObjData.Instance._enemybulletArray2remove.Clear();
            }
            if (ObjData.Instance._effectArray2remove.Count != 0)
            {
                foreach (Effect effect in ObjData.Instance._effectArray2remove)
                {
                    GameObjectCanvas.Children.Remove(effect.uielement);
                    ObjData.Instance._effectArray.Remove(effect);
                }
                ObjData.Instance._effectArray2remove.Clear();
            }
            if (ObjData.Instance._explosionArray2remove.Count != 0)
            {
                foreach (Explosion exp in ObjData.Instance._explosionArray2remove)
                {
                    GameObjectCanvas.Children.Remove(exp.uielement);
                    ObjData.Instance._explosionArray.Remove(exp);
                }
                ObjData.Instance._explosionArray2remove.Clear();
            }

        }

        /// <summary>
        /// Ends the start banner: play begins and the banner leaves the layout.
        /// </summary>
        private void BeToNormal()
        {
            status = Status.normal;
            LayoutRoot.Children.Remove(display);
            display = null;
            substatus = 0;
        }
        /// <summary>
        /// Entered when life reaches 0: shows the GameOver banner and stores the score as the high
        /// score if it beats the saved one.
        /// </summary>
        private void BeToGameover()
        {
            status = Status.gameover;
            display = new Sprite.GameOver();
            LayoutRoot.Children.Add(display);
            {
                // The stored high score may contain thousands separators, because it is saved
                // formatted "N0", as ScoreText shows it.
                uint highScore = UInt32.Parse(Data.HighScore._highestScore, NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
                if (score > highScore)
                {
                    // This saves score itself: the displayed text may still lag behind it.
                    Data.HighScore._highestScore = score.ToString("N0", CultureInfo.InvariantCulture);
                    Data.HighScore.WriteOutHighScore();
                }
            }
            
            substatus = 0;
        }
        /// <summary>
        /// Entered when time reaches 0: shows TimeOver; the high score is not checked on this path.
        /// </summary>
        private void BeToTimeover()
        {
            status = Status.gameover;
            display = new Sprite.TimeOver();
            LayoutRoot.Children.Add(display);
            substatus = 0;
        }

        /// <summary>
        /// Player contacts are settled first each frame. Losing the last life switches status to
        /// gameover in the same GameLoop pass, so this method does not run again with a null
        /// player. A non-airplane enemy reaching the city is removed and repairs level.
        /// </summary>
        private void CheckPlayerAndCity()
        {
            MapoTofu mapotofu = ObjData.Instance._mapotofu;
            City kimchity = ObjData.Instance._kimchity;
            //敵弾との接触
            foreach (EnemyBullet bullet in ObjData.Instance._enemybulletArray)
            {
                // IsGrazed keeps a bullet from scoring twice while it stays inside the graze area.
                if (!bullet.IsGrazed && Model.Helper.IsHitCircles(mapotofu.graze, bullet))
                {
                    bullet.IsGrazed = true;
                    ElapseDecreaseGrazeBonus = 6;
                    GrazeBonus += 500;   // かすり点
                    if (GrazeBonus > GrazeBonusMax)
                    {
                        GrazeBonus = GrazeBonusMax;
                    }
                    // The raised bonus is what scores: a first graze gives 500, a second before
                    // any decay 1000, and so on up to 10000.
                    score += GrazeBonus;

                    Instance.PlaySound(SE.Grazing);
                    Effect eff;
                    UserControl sprite;
                    eff = new Effect(Effect.Type.Grazing);
                    ObjData.Instance._effectArray.Add(eff);
                    eff.position = bullet.position;
                    sprite = new Sprite.Effect.Grazing(eff);
                    GameObjectCanvas.Children.Add(sprite);
                }
                // A bullet can graze and hit in the same frame; both checks run.
                if (Model.Helper.IsHitCircles(mapotofu, bullet))
                {
                    ObjData.Instance._enemybulletArray2remove.Add(bullet);
                    --life;
                    // With life starting at 1, the first hit takes it to 0 and ends the run.
                    if (life <= 0)
                    {
                        ObjData.Instance._mapotofu = null;
                        life = 0;
                        // Returns right after _mapotofu is cleared. CheckPlayerAndCity would
                        // otherwise keep dereferencing it in the enemy loop.
                        return;
                    }
                    ObjData.Instance._enemybulletArray2remove.Add(bullet);
                }
            }
            //敵キャラとの接触
            foreach (Enemy enemy in ObjData.Instance._enemyArray)
            {
                // An enemy that touches the player is removed and costs a life.
                if (Model.Helper.IsHitCircles(mapotofu, enemy))
                {
                    --life;
                    if (life <= 0)
                    {
                        ObjData.Instance._mapotofu = null;
                        life = 0;
                        return;
                    }
                    ObjData.Instance._enemyArray2remove.Add(enemy);
                }
                else if(Model.Helper.IsHitRect(kimchity,enemy)
                    && !(enemy is Airplane))  // 飛行機はキムチを修復しない
                {
                    ObjData.Instance._enemyArray2remove.Add(enemy);
                    // repair is added whole, then capped: level 650 plus a repair of 30 stops at
                    // 666.
                    level += enemy.repair;
                    if (level > 666)
                        level = 666;
                }
            }
        }
        /// <summary>
        /// Resolves the player's shots in three passes: bombs against the city, shots against
        /// enemies, explosions against enemies and the city. isHit marks a shot already spent this
        /// frame, so later passes and CheckShotsOnGround skip it.
        /// </summary>
        private void CheckShotsAndExplosions()
        {
            City kimchity = ObjData.Instance._kimchity;
            
            // Bomb vs City
            foreach( Shot shot in ObjData.Instance._bulletArray )
            {
                if(shot is Bomb
                    && Model.Helper.IsHitRect(kimchity,shot))
                {
                    ObjData.Instance._bulletArray2remove.Add(shot);
                    shot.isHit = true;
                    CreateExplosion((Bomb)shot);

                }
            }
            //Bullet and enemy
            foreach (Enemy enemy in ObjData.Instance._enemyArray)
            {
                foreach (Shot bullet in ObjData.Instance._bulletArray)
                {
                    if (bullet.isHit)
                        continue;
                    if (Model.Helper.IsHitRect(enemy, bullet))
                    {
                        // A Bullet deals Bullet.Damage and is spent; a Bomb deals none itself but
                        // becomes an explosion, which the last pass applies.
                        if (bullet is Bullet)
                        {
                            Effect eff;
                            UserControl sprite;
                            eff = new Effect(Effect.Type.HitPlayerShot);
                            ObjData.Instance._effectArray.Add(eff);
                            eff.position = bullet.position;
                            sprite = new Sprite.Effect.HitPlayerShot(eff);
                            GameObjectCanvas.Children.Add(sprite);
        
                            // An enemy already at 0 life or less takes no damage here, and the
                            // bullet stays live for the other enemies.
                            if (enemy.life <= 0)
                                continue;
                            ObjData.Instance._bulletArray2remove.Add(bullet);
                            bullet.isHit = true;
                            enemy.life -= Bullet.Damage;
                            // The enemy survives: go on to the next bullet.
                            if (enemy.life > 0)
                                continue;
                            score += enemy.score;
                            ObjData.Instance._enemyArray2remove.Add(enemy);
                            CreateSkeleton(enemy);
                            SoundWhenEnemyDied(enemy);
                            
                            // break ends this enemy's bullet loop, so a killed enemy is not hit
                            // again; ret 0 means no death shot, any other value indexes
                            // BulletType.BulletTypeData.
                            if (enemy.data.ret == 0)
                                break;
                            ShootInDeath(enemy);
                            break;
                        }
                        else if (bullet is Bomb)
                        {
                            ObjData.Instance._bulletArray2remove.Add(bullet);
                            bullet.isHit = true;
                            CreateExplosion((Bomb)bullet);
                        }
                    }

                }
            }
            //Explosion and enemy
            foreach (Explosion exp in ObjData.Instance._explosionArray)
            {
                foreach (Enemy enemy in ObjData.Instance._enemyArray)
                {
                    if (enemy.life <= 0)
                        continue;
                    if (Model.Helper.IsHitRect(enemy, exp))
                    {
                        enemy.life -= Explosion.Damage;
                        if (enemy.life <= 0)
                        {
                            score += enemy.score;
                            ObjData.Instance._enemyArray2remove.Add(enemy);
                            CreateSkeleton(enemy);
                            SoundWhenEnemyDied(enemy);

                            if (enemy.data.ret != 0)
                                ShootInDeath(enemy);
                        }

                    }
                }
                if (Model.Helper.IsHitRect(kimchity, exp))
                {
                    // Each explosion over the city costs 2 level per frame, floored at 0.
                    level -= 2;
                    if (level < 0)
                        level = 0;
                }
            }
        }
        /// <summary>
        /// A shot touching the ground is queued for removal and a Bomb also explodes; shots already
        /// spent in CheckShotsAndExplosions are skipped so a bomb cannot explode twice.
        /// </summary>
        private void CheckShotsOnGround()
        {
            foreach (Shot bullet in ObjData.Instance._bulletArray)
            {
                if (bullet.isHit)
                    continue;
                if (Model.Helper.IsHitRect(bullet, ground))
                {
                    ObjData.Instance._bulletArray2remove.Add(bullet);
                    if (bullet is Bomb)
                    {
                        bullet.isHit = true;
                        CreateExplosion((Bomb)bullet);
                    }

                }
            }
        }
        /// <summary>
        /// The explosion starts at the bomb's position; its sprite becomes its uielement so
        /// RemoveObjects can take it off the canvas.
        /// </summary>
        private void CreateExplosion(Bomb bomb)
        {
            Explosion exp = new Explosion();
            exp.position = bomb.position;
            Sprite.EnemyBullet.Explosion sprite = new Sprite.EnemyBullet.Explosion(exp);
            exp.uielement = sprite;
            ObjData.Instance._explosionArray.Add(exp);
            GameObjectCanvas.Children.Add(sprite);
        }

        /// <summary>
        /// The death shot is a ShooterHost Effect with no sprite that drives a BulletShooter for
        /// that bullet type; Effect.Update queues it for removal once the shooter reports it is
        /// done.
        /// </summary>
        private void ShootInDeath(Enemy enemy)
        {
            Effect eff;
            eff = new Effect(enemy.position, BulletType.BulletTypeData[enemy.data.ret]);
            ObjData.Instance._effectArray.Add(eff);
        }
        /// <summary>
        /// Leaves a Skeleton effect where the enemy died; Effect.Update removes it after
        /// SkeletonDel frames.
        /// </summary>
        private void CreateSkeleton(Enemy enemy)
        {
            Effect eff;
            UserControl sprite;
            eff = new Effect(Effect.Type.Skeleton);
            eff.position = enemy.position;
            sprite = new Sprite.Effect.Skeleton(eff);
            eff.uielement = sprite;
            ObjData.Instance._effectArray.Add(eff);
            GameObjectCanvas.Children.Add(sprite);
        }

        /// <summary>
        /// Picks the death voice by enemy type: Worker, Soldier and General each have one, and any
        /// other type plays Minjoku.
        /// </summary>
        private void SoundWhenEnemyDied(Enemy enemy)
        {
            if (enemy is Worker)
            {
                PlaySound(SE.Aigo);
            }
            else if (enemy is Soldier)
            {
                PlaySound(SE.Mansei);
            }
            else if (enemy is General)
            {
                PlaySound(SE.Sipparu);
            }
            else
            {
                PlaySound(SE.Minjoku);
            }
        }


        /// <summary>
        /// The order in normal play matters: all models move first, then contacts are checked on
        /// the new positions, then queued removals run, and only then can status change.
        /// </summary>
        private void GameLoop()
        {
            if (status == Status.normal)
            {
                frame++;
                // frame is raised first, so the first six frames use indexes 1,2,3,4,5,0 and take
                // 2,1,2,2,2,1 from time, 10 in all.
                time -= timeCount[frame % 6];
                BulletUpdate();
                MapoTofuUpdate();
                CityUpdate();
                EnemyBulletUpdate();
                EnemyUpdate();
                EffectUpdate();

                CheckPlayerAndCity();
                CheckShotsAndExplosions();
                CheckShotsOnGround();
                RemoveObjects();


                // time falls by 10 every six frames and 30000 is a multiple of 10, so after 18000
                // frames it lands exactly on 0. Time running out wins over a lost life when both
                // happen in one frame.
                if (time == 0)
                {
                    BeToTimeover();
                }
                else if(life <=0)
                {
                    BeToGameover();
                }
                // GrazeBonus moves only by +500, -10 and to the cap 10000, all multiples of 10, so
                // it reaches 0 exactly and the unsigned value does not wrap. After a graze it
                // holds for that frame and the next five, then falls 10 per frame.
                if (ElapseDecreaseGrazeBonus == 0)
                {
                    if (GrazeBonus > 0)
                        GrazeBonus -= 10;
                }
                else
                {
                    ElapseDecreaseGrazeBonus--;
                }
            }
            else if (status == Status.gameover)
            {
                ++substatus;
                // 60 frames after a timeout or a loss the game leaves.
                if (substatus == 60*1)
                {
                    display = null;
                    // This game stops here. Its finalizer must not run later: by then the next
                    // game has set ObjData.Instance and keyHandler, and it would clear them.
                    CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
                    GC.SuppressFinalize(this);
                    // Parent is expected to be a PageSwitcher, which swaps this control for a new
                    // Title.
                    PageSwitcher parent_ps = this.Parent as PageSwitcher;
                    parent_ps.Navigate(new Title());
                    return;
                }
            }
            else if( status == Status.start)
            {
                ++substatus;
                if (substatus == 60)
                    BeToNormal();
            }


            // The displayed score counts up toward the real one in steps of 1030, 120 or 10.
            if (score_disp < score)
            {
                if (score - score_disp > 1030)
                    score_disp += 1030;
                else if (score - score_disp > 120)
                    score_disp += 120;
                else if (score - score_disp >= 10)
                    score_disp += 10;
            }

            // With time in hundredths, 12345 shows as 2:03.45: minutes are time/6000, seconds
            // (time/100)%60, hundredths time%100.
            TimeText.Text = string.Format("{0}:{1:00}.{2:00}",time/6000,(time/100)%60,time%100);
            ScoreText.Text = score_disp.ToString("N0", CultureInfo.InvariantCulture);
            // Life and level are padded to three digits, so a life of 1 shows as 001.
            LifeText.Text = string.Format("{0:000}", life);
            LevelText.Text = string.Format("{0:000}", level);
        }

        /// <summary>
        /// Losing focus pauses the game through isMove; Game_GotFocus resumes it.
        /// </summary>
        void Game_LostFocus(object sender, RoutedEventArgs e)
        {
            isMove = false;
        }
        void Game_GotFocus(object sender, RoutedEventArgs e)
        {
            isMove = true;
        }

        private void InitMembers()
        {
            isMove = false;
        }
        UserControl display;

        uint GrazeBonus;

        #region SE
        /// <summary>
        /// Loads the sound data from resources embedded in the assembly when the control is loaded;
        /// PlaySound plays from these streams.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Assembly asm = this.GetType().Assembly;
            SoundGrazing = asm.GetManifestResourceStream("Kimchity.sound.grazing.mp3");
            SoundShootBullet = asm.GetManifestResourceStream("Kimchity.sound.hyupa2.mp3");
            SoundShootBomb = asm.GetManifestResourceStream("Kimchity.sound.taihou.mp3");
            SoundAigo = asm.GetManifestResourceStream("Kimchity.sound.aigo.mp3");
            SoundMansei = asm.GetManifestResourceStream("Kimchity.sound.mansei.mp3");
            SoundMinjoku = asm.GetManifestResourceStream("Kimchity.sound.minjoku.mp3");
            SoundSipparu = asm.GetManifestResourceStream("Kimchity.sound.sipparu.mp3");
        }

        /// <summary>
        /// Starts one playback of a sound effect on a new MediaElement. At most four of one SE play
        /// at once and a fifth call is dropped. An SE with no case in the switch returns without
        /// playing, and any exception while starting playback is caught here.
        /// </summary>
        public void PlaySound(SE se)
        {
            Stream stream = null;
            if (Soundnum[(int)se] >= 4)
            {
                return;
            }
            ++Soundnum[(int)se];

            switch (se)
            {
            case SE.Bullet:
                stream = SoundShootBullet; break;
            case SE.Bomb:
                stream = SoundShootBomb; break;
            case SE.Grazing:
                stream = SoundGrazing; break;
            case SE.Minjoku:
                stream = SoundMinjoku; break;
            case SE.Mansei:
                stream = SoundMansei; break;
            case SE.Aigo:
                stream = SoundAigo; break;
            case SE.Sipparu:
                stream = SoundSipparu; break;
            default:
                return;
            }

            try
            {
                MediaElement me = new MediaElement();
                // Tag carries the SE so me_MediaEnded knows which count to lower.
                me.Tag = se;
                me.SetSource(stream);
                me.MediaEnded += new RoutedEventHandler(me_MediaEnded);
                // The element sits on GameObjectCanvas while it plays and is removed when it ends
                // or fails.
                GameObjectCanvas.Children.Add(me);
                me.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(me_MediaFailed);
                me.Play();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A sound that fails frees its slot as one that ends does.
        /// </summary>
        void me_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            me_MediaEnded(sender, e);
        }

        /// <summary>
        /// Runs for ended and failed playback alike: takes the element off the canvas and frees its
        /// SE slot.
        /// </summary>
        void me_MediaEnded(object sender, RoutedEventArgs e)
        {
            MediaElement me = sender as MediaElement;
            GameObjectCanvas.Children.Remove(me);
            --Soundnum[(int)me.Tag];
        }
        #endregion
    }
}
