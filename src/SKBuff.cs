/*
 * Holds the state of buffs and debuffs on battle units. SKBuff tracks elapsed time against a
 * duration, and each subclass adds the numbers its effect needs plus helpers that turn them into
 * damage, healing or rate values. Time advances only through UpdateFrame. IsFinish compares that
 * time with timeFinish, where a value of 0 or below never ends, and SKBuffGangLeiHuTi instead
 * finishes when its absorb pool is spent. Most rates are whole percentages applied with integer
 * division, so the results truncate.
 */
using System;

public class SKBuff 
{
    public int iconId;  //图标ID

    public int id;

    //是否是debuff
    public bool isDebuff;

    //buff持续时间, -1表示一直持续下去
    public int timeFinish;

    //已经持续到的时间
    public int curTime;


    /// <summary>
    /// Defaults to true; SKBuffXianZhangShu is the only class here that clears it.
    /// </summary>
    public bool canRemove = true;

    /// <summary>
    /// The base constructor clears this; SKBuffMaBi and SKBuffYunXuan set it to true.
    /// </summary>
    public bool pauseBuff;

    public SKBuff(int id, int time)
    {
        this.id = id;
        this.timeFinish = time;
        this.pauseBuff = false;
    }

    /// <summary>
    /// Restarts the elapsed time only; the duration, including any cut made by ReduceTime, is kept.
    /// </summary>
    public virtual void Reset()
    {
        this.curTime = 0;
    }

    /// <summary>
    /// Accumulates with no cap, so curTime can pass timeFinish.
    /// </summary>
    public virtual void UpdateFrame(int time)
    {
        this.curTime += time;
    }

    /// <summary>
    /// Shortens a positive duration by a percentage, to no less than 1. Example: 1000 with rate 30
    /// gives 700. A duration of 0 or below is endless and is left as it is.
    /// </summary>
    public void ReduceTime(int rate)
    {
        if (this.timeFinish > 0)
        {
            this.timeFinish = Math.Max(1, this.timeFinish * (100 - rate) / 100);
        }
    }

    public virtual bool IsFinish()
    {
        if (this.timeFinish <= 0)
            return false;

        if (this.curTime >= this.timeFinish)
            return true;

        return false;
    }
}


internal class SKBuffDianRan : SKBuff
{
    public int damage;

    /// <summary>
    /// Damage is the configured base plus level times the configured increment. Example: base 5,
    /// increment 1 and level 3 give 8.
    /// </summary>
    public SKBuffDianRan(int id, int time, int level)
        : base(id, time)
    {
        this.isDebuff = true;
        this.damage = KGameData.sJsObjData_GameStaticValues["SKILL_BURN_DAMAGE"].toInt();
        this.damage += level * KGameData.sJsObjData_GameStaticValues["SKILL_BURN_INCRE"].toInt();
    }

    /// <summary>
    /// Gives an endless buff (duration -1) with the given damage.
    /// </summary>
    public SKBuffDianRan(int id, int damage)
        : base(id, -1)
    {
        this.isDebuff = true;
        this.damage = damage;
    }


    /// <summary>
    /// Takes damage percent of the current HP, with a minimum of 1. Example: 250 HP at 8 gives 20,
    /// and 10 HP gives 0, which is raised to 1.
    /// </summary>
    public int GetDamage(int curHp)
    {
        return Math.Max(curHp * damage / 100, 1);
    }

}

internal class SKBuffMaBi : SKBuff
{
    public SKBuffMaBi(int id, int time)
        : base(id, time)
    {
        this.isDebuff = true;
        this.pauseBuff = true;
    }
}


internal class SKBuffYunXuan : SKBuff
{
    public SKBuffYunXuan(int id, int time)
        : base(id, time)
    {
        this.isDebuff = true;
        this.pauseBuff = true;
    }
}


internal class SKBuffPiLao : SKBuff
{
    public int roundCount;

    public SKBuffPiLao(int id, int time, int roundCount)
        : base(id, time)
    {
        this.isDebuff = true;
        this.roundCount = roundCount;
    }

    /// <summary>
    /// Reports whether rounds were left, then uses one up. Example: a roundCount of 2 gives true,
    /// true, then false.
    /// </summary>
    public bool SkipRound()
    {
        bool result = this.roundCount > 0;

        this.roundCount--;

        return result;

    }

    public bool IsStop()
    {
        return this.roundCount <= 0;
    }


}


internal class SKBuffFuSu : SKBuff
{
    public int hpUpRate;
    public int cureRate;

    public SKBuffFuSu(int id, int time, int hpUpRate, int cureRate)
        : base(id, time)
    {
        this.hpUpRate = hpUpRate;
        this.cureRate = cureRate;
    }

    /// <summary>
    /// Gives hpUpRate percent of hpMax, raised by cureRate percent. Example: 30, 1000 and 20 give
    /// 30000 * 120 / 10000 = 360.
    /// </summary>
    public int GetHpUp(int hpMax)
    {
        return ((this.hpUpRate * hpMax) * (100 + this.cureRate) / 10000);
    }

}


internal class SKBuffGangLeiHuTi : SKBuff
{
    public int absorbDamage;
    private int absorbDamageMax;
    public SKBuffGangLeiHuTi(int id, int time, int absorbDamage)
        : base(id, time)
    {
        this.absorbDamageMax = absorbDamage;
        this.absorbDamage = absorbDamage;
    }


    /// <summary>
    /// Returns the part of the damage that gets past the pool, and the pool always drops by the
    /// full damage, so it can go below zero. Example: a pool of 100 hit by 150 returns 50 and
    /// leaves -50; a hit of 60 returns 0 and leaves 40.
    /// </summary>
    public int GetReducedDamage(int damage)
    {
        int result = 0;
        if (damage > this.absorbDamage)
        {
            result = damage - Math.Max(this.absorbDamage, 0);
        }

        this.absorbDamage -= damage;
        return result;
    }

    /// <summary>
    /// A spent pool cannot be refilled, and a refill never exceeds the starting amount.
    /// </summary>
    public void AddAbsorbDamage(int upNum)
    {
        if (this.absorbDamage <= 0)
            return;

        this.absorbDamage += upNum;

        this.absorbDamage = this.absorbDamage > this.absorbDamageMax ? this.absorbDamageMax : this.absorbDamage;
    }


    public override bool IsFinish()
    {

        return this.absorbDamage <= 0;
    }

}

internal class SKBuffQiXinJianZhen : SKBuff
{
    public int rateUp;
    public int hpDown;

    public SKBuffQiXinJianZhen(int id, int time, int rateUp, int hpDown)
        : base(id, time)
    {
        this.rateUp = rateUp;
        this.hpDown = hpDown;
    }


    /// <summary>
    /// Gives hpDown percent of the current HP, truncated.
    /// </summary>
    public int GetHpDwon(int curHp)
    {
        return curHp * this.hpDown / 100;
    }

}


internal class SKBuffLiuShaShu : SKBuff
{
    public int speedRatio;

    public SKBuffLiuShaShu(int id, int time, int speedRatio)
        : base(id, time)
    {
        this.isDebuff = true;
        this.speedRatio = speedRatio;
    }

}


internal class SKBuffLieYangShu : SKBuff
{
    public int timeDelta;
    public int critUp;

    public SKBuffLieYangShu(int id, int time, int timeDelta, int critUp)
        : base(id, time)
    {
        this.timeDelta = timeDelta;
        this.critUp = critUp;
    }

    /// <summary>
    /// Adds critUp for each whole timeDelta elapsed. Example: timeDelta 1000, critUp 5 and curTime
    /// 2500 give 10.
    /// </summary>
    public int GetCritUp()
    {
        return this.critUp * (this.curTime / this.timeDelta);
    }
}


internal class SKBuffGuWu : SKBuff
{
    public int speedUpNum;
    public int speedUp;

    public SKBuffGuWu(int id, int time, int speedUp)
        : base(id, time)
    {
        this.speedUp = speedUp;
        this.speedUpNum = speedUp;
    }

    /// <summary>
    /// The value starts at one step, and each call adds another step. Example: with speedUp 10 it
    /// goes 10, then 20, then 30.
    /// </summary>
    public void SpeedUp()
    {
        this.speedUpNum += this.speedUp;
    }

    public int GetSpeedUpNum()
    {
        return this.speedUpNum;
    }

}


//冰冻
internal class SKBuffBingDong : SKBuff
{
    public int damageRate;

    public SKBuffBingDong(int id, int time, int damageRate)
        : base(id, time)
    {
        this.isDebuff = true;
        this.damageRate = damageRate;
    }

    /// <summary>
    /// Gives damageRate percent of the incoming damage.
    /// </summary>
    public int GetDamage(int damage)
    {
        return damage * this.damageRate / 100;
    }

}


internal class SKBuffXueZhiKuangBao : SKBuff
{
    public int debuffDownRate;

    public int hpLose;

    public int attUpRate;

    public SKBuffXueZhiKuangBao(int id, int time, int debuffDownRate, int hpLose, int attUp)
        : base(id, time)
    {
        this.debuffDownRate = debuffDownRate;
        this.hpLose = hpLose;
        this.attUpRate = attUp;
    }


    public int GetDebuffDownRate()
    {
        return this.debuffDownRate;
    }

    /// <summary>
    /// Gives attUpRate for each hpLose percent of HP missing. Example: attUpRate 10, hpLose 20,
    /// hpMax 1000 and hp 600 give 10 * 400 * 100 / 20000 = 20.
    /// </summary>
    public int GetAttUpRate(int hp, int hpMax)
    {
        return this.attUpRate * (hpMax - hp) * 100 / (hpMax * this.hpLose);
    }

}


//组舟之上
internal class SKBuffZuZhouZhiShang : SKBuff
{
    public int damage;
    public int curDamage;

    public SKBuffZuZhouZhiShang(int id, int time, int damage)
        : base(id, time)
    {
        this.isDebuff = true;
        this.damage = damage;
        this.curDamage = damage;
    }

    /// <summary>
    /// Returns the current value and then grows it by damage. Example: with damage 10 the calls
    /// return 10, 20, then 30.
    /// </summary>
    public int GetDamagePlus()
    {
        int buf = this.curDamage;
        this.curDamage += this.damage;

        return buf;
    }
}


internal class SKBuffWuLeiHongDing : SKBuff
{
    public int damage;

    public SKBuffWuLeiHongDing(int id, int time, int damage)
        : base(id, time)
    {
        this.isDebuff = true;
        this.damage = damage;
    }

    /// <summary>
    /// Loaded from the static values on first use and reloaded while it is still 0. IsChange is
    /// true when rand is below it.
    /// </summary>
    public static int changeRate = 0;
    public static bool IsChange(int rand)
    {
        if (SKBuffWuLeiHongDing.changeRate == 0)
            SKBuffWuLeiHongDing.changeRate = KGameData.sJsObjData_GameStaticValues["SKILL_THUNDER_CHANGE_RATE"].toInt();

        return rand < SKBuffWuLeiHongDing.changeRate;
    }

}


internal class SKBuffQiQingZhou : SKBuff
{
    public int damage;

    public SKBuffQiQingZhou(int id, int time)
        : base(id, time)
    {
        this.isDebuff = true;
        this.damage = 0;
    }

    public int GetDamage()
    {
        return damage;
    }

    /// <summary>
    /// Damage starts at 0 and only grows through this method.
    /// </summary>
    public void AddDamage(int num)
    {
        this.damage += num;
    }

}


internal class SKBuffJiu : SKBuff
{
    public int attDownRate;
    private int critUp;

    public SKBuffJiu(int id, int time, int attDownRate, int critUp)
        : base(id, time)
    {
        this.isDebuff = true;
        this.attDownRate = attDownRate;
        this.critUp = critUp;
    }

    public int GetAttDownRate()
    {
        return this.attDownRate;
    }

    public int GetCritUp()
    {
        return this.critUp;
    }

}


internal class SKBuffGuDuShu : SKBuff
{
    public int downRate;
    public SKBuffGuDuShu(int id, int time, int downRate)
        : base(id, time)
    {
        this.isDebuff = true;
        this.downRate = downRate;
    }


    /// <summary>
    /// The same downRate percent is applied to both HP and SP.
    /// </summary>
    public int GetHpDown(int hpMax)
    {
        return hpMax * this.downRate / 100;
    }
    public int GetSpDown(int spMax)
    {
        return spMax * this.downRate / 100;
    }
}


internal class SKBuffXuRuo : SKBuff
{
    public int attDownRate;

    public SKBuffXuRuo(int id, int time, int attDownRate)
        : base(id, time)
    {
        this.isDebuff = true;
        this.attDownRate = attDownRate;
    }

    public int GetAttDownRate()
    {
        return this.attDownRate;
    }

}


internal class SKBuffFengZhouShu : SKBuff
{
    public SKBuffFengZhouShu(int id, int time)
        : base(id, time)
    {
        this.isDebuff = true;
    }
}


internal class SKBuffDu : SKBuff
{
    public int damage;

    public SKBuffDu(int id, int time, int damage)
        : base(id, time)
    {
        this.isDebuff = true;
        this.damage = damage;
    }

    /// <summary>
    /// Same rule as SKBuffDianRan: damage percent of the current HP, with a minimum of 1.
    /// </summary>
    public int GetDamage(int curHp)
    {
        return Math.Max(curHp * this.damage / 100, 1);
    }
    
}


internal class SKBuffXianZhangShu : SKBuff
{
    public int getRate;
    public int returnRate;

    public SKBuffXianZhangShu(int id, int time, int getRate, int returnRate)
        : base(id, time)
    {
        this.getRate = getRate;
        this.returnRate = returnRate;
        this.canRemove = false;
    }

    /// <summary>
    /// Both helpers take a percentage of the same damage. Example: 200 damage with getRate 30 gives
    /// 60.
    /// </summary>
    public int GetDamage(int damage)
    {
        return damage * this.getRate / 100;
    }

    public int GetReturnDamage(int damage)
    {
        return damage * this.returnRate / 100;
    }
}
