/*
 * Fires one enemy bullet pattern from a fixed spawn point and moves it one step forward on each
 * Update call. On the first step Update aims at ObjData.Instance._mapotofu and keeps that aim. On
 * every step it runs the pattern chosen by bullettype.kind and counts the step in subStatus. Every
 * pattern builds EnemyBullet models and wraps each in a sprite control. It adds the model to
 * ObjData.Instance._enemybulletArray and the sprite to the game canvas. Patterns set IsEnd when
 * their volley count or step limit is reached, and Update returns it so the caller can tell the
 * pattern has finished.
 */
using System;
using Kimchity.Data;
using System.Windows;
using Kimchity.Model;
using Kimchity.Sprite.EnemyBullet;
using System.Windows.Media;


namespace Kimchity.Helper
{
    public class BulletShooter
    {
        /// <summary>
        /// Becomes true when the running pattern finishes; nothing here sets it back to false.
        /// </summary>
        public bool IsEnd;
        /// <summary>
        /// Aim direction in radians, from Math.Atan2 on the first step.
        /// </summary>
        public double angle;
        /// <summary>
        /// Number of Update calls already completed; every pattern times its volleys and its end
        /// from this count.
        /// </summary>
        public int subStatus = 0;
        public Point position;
        BulletType bullettype;
        /// <summary>
        /// Volleys fired so far by the normal pattern, compared against bullettype.bulletnum.
        /// </summary>
        int bulletnumShot = 0;

        //コンストラクタ
        public BulletShooter(Point _position, BulletType _bullettype)
        {
            angle = 0;
            position = _position;
            bullettype = _bullettype;
        }

        //いいから弾を射ちまくれ！
        public bool Update()
        {
            // Aims only on step 0, so later volleys keep the direction the target had then, even
            // if it moves.
            if (subStatus == 0)
            {
                //角度を決定します
                angle = Math.Atan2(ObjData.Instance._mapotofu.position.Y - position.Y, ObjData.Instance._mapotofu.position.X - position.X);
            }

            //弾と軌道により分類
            switch (bullettype.kind)
            {
                // A kind outside 0 to 5 matches no case, so no bullets fire and IsEnd stays false.
                case 0: //通常
                    shootNormal();
                    break;
                case 1: //EX1
                    shootEx01();
                    break;
                case 2: //EX2
                    shootEx02();
                    break;
                case 3: //EX3
                    shootEx03();
                    break;
                case 4: //EX4
                    shootEx04();
                    break;
                case 5: //EX5
                    shootEx05();
                    break;
            }
            // The count goes up after the pattern runs, so each pattern sees 0 on its first call
            // and a check such as subStatus == 180 is true on the 181st call.
            subStatus++;
            return IsEnd;
        }

        private void shootNormal()
        {
            // An interval of 0 fires on every call; otherwise a volley fires when subStatus is a
            // multiple of interval, e.g. interval 5 fires at steps 0, 5 and 10.
            if (bullettype.interval == 0 || subStatus % bullettype.interval == 0)
            {
                // Centres the fan on the aim. With way 3 and angle 0.2 the first bullet starts at
                // aim - 0.2, and adding 0.2 per bullet then gives aim and aim + 0.2.
                double startangle = angle - (bullettype.way - 1) * bullettype.angle / 2;
                for (int i = 0; i < bullettype.way; i++)
                {
                    EnemyBullet eb = null;
                    FrameworkElement ebfe = null;

                    //弾のデータを初期化
                    eb = new EnemyBullet();

                    //軌道による分類
                    switch (bullettype.orbit)
                    {
                        // Both orbit values give the same straight motion at bullettype.speed
                        // along the current fan angle.
                        case 0:
                            eb.vector.x = Math.Cos(startangle) * bullettype.speed;
                            eb.vector.y = Math.Sin(startangle) * bullettype.speed;
                            break;
                        case 1:
                            eb.vector.x = Math.Cos(startangle) * bullettype.speed;
                            eb.vector.y = Math.Sin(startangle) * bullettype.speed;
                            break;
                    }
                    // Point is a struct, so each bullet starts from its own copy of the spawn
                    // point.
                    eb.position = position;

                    //見た目決定
                    switch (bullettype.looks)
                    {
                        case 0: ebfe = new Komaru(eb); break;
                        case 1: ebfe = new Maru(eb); break;
                        case 2: ebfe = new Omaru(eb); break;
                        case 3: ebfe = new Uroko(eb); break;
                    }

                    //配列に追加し、描画
                    ObjData.Instance._enemybulletArray.Add(eb);
                    Game.Instance.GameObjectCanvas.Children.Add(ebfe);

                    //角度を進めます
                    startangle += bullettype.angle;
                }
                // Counts volleys, not bullets: a 3-way fan fired 4 times leaves bulletnumShot at
                // 4.
                bulletnumShot++;
            }

            //弾の数をオーバーしたら終わる
            if (bullettype.bulletnum == bulletnumShot)
            {
                // The test is exact equality and runs on every step, so the pattern ends on the
                // step whose volley brings the count to bulletnum.
                IsEnd = true;
            }
        }

        private void shootEx01()
        {
            // Every 10 steps this fires 8 bullets 15 degrees apart, with offsets -3 to +4. The fan
            // spans from 45 degrees before the aim to 60 degrees after it and turns a further 0.01
            // rad per step, so at step 100 it has turned 1 rad.
            if (subStatus % 10 == 0)
            {
                EnemyBullet eb = null;
                FrameworkElement ebfe = null;
                for (int i = 0; i < 8; i++)
                {
                    //弾のデータを初期化
                    eb = new EnemyBullet();
                    eb.position = position;
                    ebfe = new Uroko(eb);

                    //角度及び速度を代入
                    double singleangle = angle + (i - 3) * 15 * Math.PI / 180 + subStatus * 0.01;
                    double singlespeed = 2.5;
                    eb.vector.x = Math.Cos(singleangle) * singlespeed;
                    eb.vector.y = Math.Sin(singleangle) * singlespeed;

                    //配列に追加し、描画
                    ObjData.Instance._enemybulletArray.Add(eb);
                    Game.Instance.GameObjectCanvas.Children.Add(ebfe);
                }
            }

            // Every 15 steps this fires 4 bullets 0.25 rad apart, from aim - 0.5 to aim + 0.25.
            // This fan turns -0.02 rad per step, the opposite way to the first fan; steps such as
            // 30 and 60 fire both fans.
            if (subStatus % 15 == 0)
            {
                EnemyBullet eb = null;
                FrameworkElement ebfe = null;
                for (int i = 0; i < 4; i++)
                {
                    //弾のデータを初期化
                    eb = new EnemyBullet();
                    eb.position = position;
                    ebfe = new Omaru(eb);

                    //角度及び速度を代入
                    eb.vector.x = Math.Cos(angle - 0.5 + 0.25 * i - subStatus * 0.02) * 2;
                    eb.vector.y = Math.Sin(angle - 0.5 + 0.25 * i - subStatus * 0.02) * 2;

                    //配列に追加し、描画
                    ObjData.Instance._enemybulletArray.Add(eb);
                    Game.Instance.GameObjectCanvas.Children.Add(ebfe);
                }
            }

            // Step 180 is a multiple of both 10 and 15, so both fans fire once more before the
            // end.
            if (subStatus == 180) IsEnd = true;
        }

        private void shootEx02()
        {
            if (subStatus % 10 == 0)
            {
                // Adds a small twist to each volley. The index (subStatus / 10) % 10 cycles from 0
                // to 9, so step 40 reads entry 4 and adds 0.1 * 0.01 = 0.001 rad.
                double[] offsetAngle = { 0.01, 0.09, 0.02, 0.03, 0.1, 0.08, 0.04, 0.05, 0.06, 0, 4 };
                EnemyBullet eb = null;
                FrameworkElement ebfe = null;
                for (int i = 0; i < 4; i++)
                {
                    //弾のデータを初期化
                    eb = new EnemyBullet();
                    eb.position = position;
                    ebfe = new Uroko(eb);

                    //角度及び速度を代入
                    eb.vector.x = Math.Cos(angle - 10 + i * 0.5 * Math.PI + offsetAngle[(subStatus / 10) % 10] * 0.01) * 2;
                    eb.vector.y = Math.Sin(angle - 10 + i * 0.5 * Math.PI + offsetAngle[(subStatus / 10) % 10] * 0.01) * 2;

                    //配列に追加し、描画
                    ObjData.Instance._enemybulletArray.Add(eb);
                    Game.Instance.GameObjectCanvas.Children.Add(ebfe);
                }
            }

            // Every 12 steps this fires the same drifting 4-bullet fan as shootEx01.
            if (subStatus % 12 == 0)
            {
                EnemyBullet eb = null;
                FrameworkElement ebfe = null;
                for (int i = 0; i < 4; i++)
                {
                    //弾のデータを初期化
                    eb = new EnemyBullet();
                    eb.position = position;
                    ebfe = new Omaru(eb);

                    //角度及び速度を代入
                    eb.vector.x = Math.Cos(angle - 0.5 + 0.25 * i - subStatus * 0.02) * 2;
                    eb.vector.y = Math.Sin(angle - 0.5 + 0.25 * i - subStatus * 0.02) * 2;

                    //配列に追加し、描画
                    ObjData.Instance._enemybulletArray.Add(eb);
                    Game.Instance.GameObjectCanvas.Children.Add(ebfe);
                }
            }

            if (subStatus == 360) IsEnd = true;
        }

        private void shootEx03()
        {
            Color[] colors ={ Color.FromArgb(255, 255, 0, 0),
                          Color.FromArgb(255, 255, 255, 0),
                          Color.FromArgb(255, 128, 255, 0),
                          Color.FromArgb(255, 0, 255, 0),
                          Color.FromArgb(255, 0, 0, 255),
                          Color.FromArgb(255, 255, 0, 255),
                          Color.FromArgb(255, 255, 0, 128), };

            // Fires a volley every 4 steps, 91 volleys in all over steps 0 to 360.
            if (subStatus % 4 == 0)
            {
                for (int i = 0; i < 9; i++)
                {
                    EnemyBullet eb = null;
                    FrameworkElement ebfe = null;
                    eb = new EnemyBullet();
                    // The colour steps through the 7 entries of colors every 5 frames, wrapping
                    // back to the start after the last.
                    eb.color = colors[(subStatus / 5) % 7];
                    eb.position = position;
                    ebfe = new Maru(eb);
                    /*角度及び速度を代入*/
                    double baseAngle = Math.Cos(subStatus * 0.3);

                    // The fan does not use the aim. Its base is cos(subStatus * 0.3), which swings
                    // between -1 and 1 rad, so the volleys sweep back and forth; step 0 gives 1
                    // rad. Each following bullet is pi/18 (10 degrees) further back, so the 9
                    // bullets cover 80 degrees.
                    eb.vector.x = Math.Cos(baseAngle - i * Math.PI / 18) * 2;
                    eb.vector.y = Math.Sin(baseAngle - i * Math.PI / 18) * 2;
                    //配列に追加し、描画
                    ObjData.Instance._enemybulletArray.Add(eb);
                    Game.Instance.GameObjectCanvas.Children.Add(ebfe);
                }
            }
            if (subStatus == 360) IsEnd = true;
        }


        private void shootEx04()
        {
            //波
            if ((0 <= subStatus && subStatus < 160) || (320 <= subStatus && subStatus < 480))
            {
                // Active only in steps 0-159 and 320-479, with a pause in between; in those
                // windows a ring goes out every 10 steps.
                if (subStatus % 10 == 0)
                {
                    EnemyBullet eb = null;
                    FrameworkElement ebfe = null;
                    // 18 bullets 20 degrees apart make a full circle that starts 180 degrees from
                    // the aim.
                    for (int i = 0; i < 18; i++)
                    {
                        //弾のデータを初期化
                        eb = new EnemyBullet();
                        eb.position = position;
                        eb.color = Color.FromArgb(255, 255, 0, 0);
                        ebfe = new Omaru(eb);

                        //角度及び速度を代入
                        double singleangle;
                        // Rings in the second half of each 160-step window are turned 10 degrees,
                        // half the spacing, so they land between the earlier rings. Step 90 gives
                        // 90 % 160 = 90 and is turned; step 320 gives 0 and is not.
                        if (subStatus % 160 < 80)
                        {
                            singleangle = angle + (i - 9) * 20 * Math.PI / 180;
                        }
                        else
                        {
                            singleangle = angle + ((i - 9) * 20 + 10) * Math.PI / 180;
                        }
                        double singlespeed = 3.0;
                        eb.vector.x = Math.Cos(singleangle) * singlespeed;
                        eb.vector.y = Math.Sin(singleangle) * singlespeed;

                        //配列に追加し、描画
                        ObjData.Instance._enemybulletArray.Add(eb);
                        Game.Instance.GameObjectCanvas.Children.Add(ebfe);
                    }
                }
                // In the same windows, every 12 steps this fires 4 slower bullets on the
                // diagonals, 45 degrees from the aim plus quarter turns.
                if (subStatus % 12 == 0)
                {
                    EnemyBullet eb = null;
                    FrameworkElement ebfe = null;
                    for (int i = 0; i < 4; i++)
                    {
                        //弾のデータを初期化
                        eb = new EnemyBullet();
                        eb.position = position;
                        eb.color = Color.FromArgb(255, 255, 0, 0);

                        ebfe = new Maru(eb);

                        double singleangle = angle + Math.PI / 4 + i * Math.PI / 2;


                        eb.vector.x = Math.Cos(singleangle) * 1.5;
                        eb.vector.y = Math.Sin(singleangle) * 1.5;
                        ObjData.Instance._enemybulletArray.Add(eb);
                        Game.Instance.GameObjectCanvas.Children.Add(ebfe);

                    }
                }
            }

            // Step 480 is outside both windows, so the last step fires nothing.
            if (subStatus == 480) IsEnd = true;

        }
        
        private void shootEx05()
        {
            // Fires the unturned ring of shootEx04, drawn with KimchiBullet and radius 5, every 10
            // steps with no pause: 49 rings from step 0 to step 480.
            if (subStatus % 10 == 0)
            {
                EnemyBullet eb = null;
                FrameworkElement ebfe = null;
                for (int i = 0; i < 18; i++)
                {
                    //弾のデータを初期化
                    eb = new EnemyBullet();
                    eb.position = position;
                    eb.radius = 5;
                    ebfe = new KimchiBullet(eb);

                    //角度及び速度を代入
                    double singleangle = angle + (i - 9) * 20 * Math.PI / 180;
                    double singlespeed = 3.0;
                    eb.vector.x = Math.Cos(singleangle) * singlespeed;
                    eb.vector.y = Math.Sin(singleangle) * singlespeed;

                    //配列に追加し、描画
                    ObjData.Instance._enemybulletArray.Add(eb);
                    Game.Instance.GameObjectCanvas.Children.Add(ebfe);
                }
            }

            if (subStatus == 480) IsEnd = true;
        }
    }
}
