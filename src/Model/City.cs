/*
 * Models a city that moves through three states on each Update: idle (Nop), charging (Gyuiin) and
 * firing (Shooting). While idle it counts updates in substatus. Once the game level is at least
 * 150 and more than 300 updates have passed, it sets bullet settings by level band, starts
 * charging and spawns a Gyuin effect at its position. After 70 charging updates it builds a
 * BulletShooter with those settings. It fires until the shooter's Update returns true and then
 * goes idle again. Every Update ends by calling OnMoved.
 */
using System;
using Kimchity.Data;
using Kimchity.Sprite;
using Kimchity.Helper;

namespace Kimchity.Model
{
    public class City : Object
    {

        /// <summary>
        /// Created only when charging ends and read only in the Shooting state, so it has been set
        /// whenever it is used.
        /// </summary>
        private BulletShooter shooter;    //弾発射クラス

        public Status status;  //状態

        /// <summary>
        /// One BulletType is reused for every volley. Each level band assigns only some fields, so
        /// the fields a band leaves alone keep whatever an earlier band set.
        /// </summary>
        private BulletType bullettype = new BulletType();

        public int Level;
        /// <summary>
        /// Counts updates spent in the current state; every state change resets it to 0.
        /// </summary>
        public int substatus;

        public City()
        {
            Level = 0;
            status = Status.Nop;
            this.substatus = 0;

            // The hit box is offset by minus half its width and height, so it is centred on
            // position.
            this.width = 62;  //当たり判定
            this.height = 101;
            this.indexX = -1 * (this.width / 2);  //当たり判定の位置
            this.indexY = -1 * (this.height / 2);
        }


        public override void Update()
        {
            switch (status)
            {
                //どこかを撃っている場合
                case Status.Shooting:
                    // True means the volley is over. While it returns false, substatus counts the
                    // firing updates.
                    if (shooter.Update())
                    {
                        //どこかを撃ち終わった(かまたは一定時間立った)
                        status = Status.Nop;
                        substatus = 0;
                    }
                    else
                    {
                        //まだ撃ってるよ
                        substatus++;
                    }
                    break;

                //何もしいない
                case Status.Nop:
                    this.substatus++;

                    // Bands are tested from the top and the first match wins, so 666 must come
                    // before >= 600 or it would fall into that band. Example: at level 450 the
                    // tests for 666, 600 and 500 fail and the >= 400 band applies. On the update
                    // where substatus reaches 301 it sets angle 0.5, looks 2, speed 5, way 3,
                    // interval 10 and bulletnum 10, then starts charging.
                    int gameLevel = Game.Instance.level;

                    if (gameLevel == 666)
                    {
                        if (this.substatus > 300)
                        {
                            this.bullettype.kind = 5;
                            status = Status.Gyuiin;
                            this.substatus = 0;
                        }
                    }
                    else if (gameLevel >= 600)
                    {
                        if (this.substatus > 300)
                        {
                            this.bullettype.kind = 2;
                            status = Status.Gyuiin;
                            this.substatus = 0;
                        }
                    }
                    else if (gameLevel >= 500)
                    {
                        if (this.substatus > 300)
                        {
                            this.bullettype.kind = 1;
                            status = Status.Gyuiin;
                            this.substatus = 0;
                        }
                    }
                    else if (gameLevel >= 400)
                    {
                        if (this.substatus > 300)
                        {
                            status = Status.Gyuiin;
                            this.substatus = 0;
                            this.bullettype.angle = 0.5;
                            this.bullettype.looks = 2;
                            this.bullettype.orbit = 0;
                            this.bullettype.speed = 5;
                            this.bullettype.way = 3;
                            this.bullettype.interval = 10;
                            this.bullettype.bulletnum = 10;
                        }
                    }
                    else if (gameLevel >= 300)
                    {
                        if (this.substatus > 300)
                        {
                            this.bullettype.kind = 1;
                            status = Status.Gyuiin;
                            this.substatus = 0;
                        }
                    }
                    else if (gameLevel >= 200)
                    {
                        if (this.substatus > 300)
                        {
                            this.bullettype.kind = 4;
                            status = Status.Gyuiin;
                            this.substatus = 0;
                        }
                    }
                    else if (gameLevel >= 150)
                    {
                        if (this.substatus > 300)
                        {
                            status = Status.Gyuiin;
                            this.substatus = 0;
                            this.bullettype.angle = 3;
                            this.bullettype.looks = 1;
                            this.bullettype.orbit = 0;
                            this.bullettype.speed = 4;
                            this.bullettype.way = 1;
                            this.bullettype.interval = 10;
                            this.bullettype.bulletnum = 10;
                        }
                    }
                    else
                    {
                        // Below level 150 the counter is held at 0, so the city never charges.
                        // Once the level reaches 150, the full 300-update wait starts from zero.
                        this.substatus = 0;
                    }
                    // The charge shows its effect at the city.
                    if (status == Status.Gyuiin)
                    {
                        // Status can only be Gyuiin here on the update it has just switched from
                        // Nop, so each charge spawns exactly one effect. The effect is added to
                        // the shared effect list and its sprite to the game canvas.
                        Effect eff = new Effect(Effect.Type.Gyuin);
                        eff.position = this.position;
                        Sprite.Effect.Gyuin sprite = new Sprite.Effect.Gyuin(eff);
                        ObjData.Instance._effectArray.Add(eff);
                        Game.Instance.GameObjectCanvas.Children.Add(sprite);
                    }
                    break;


                case Status.Gyuiin:

                    this.substatus++;
                    // substatus counts 1, 2, … 70, so firing starts on the 70th Update after
                    // charging began.
                    if (this.substatus == 70)
                    {
                        status = Status.Shooting;
                        this.substatus = 0;
                        // The shooter starts from the city's current position and uses the shared
                        // bullet settings chosen while idle.
                        shooter = new BulletShooter(this.position, this.bullettype);
                    }

                    break;
            }
            this.OnMoved(this);
        }

        public enum Status
        {
            Nop,
            Gyuiin,
            Shooting
        }
    }
}
