public class ShoesVO : ItemVO
{
    public ShoesVO()
    {
    }

    public override string name
    {
        get
        {
            // The "buff_" text holds "name|desc", and the name is the part before '|'.
            return LM.getText("buff_" + this.buffName).Split(new char[]
            {
                '|'
            })[0];
        }
    }

    public string desc
    {
        get
        {
            // Needs a '|' in the text; without one, index 1 is out of range and this throws.
            return LM.getText("buff_" + this.buffName).Split(new char[]
            {
                '|'
            })[1];
        }
    }

    public override string icon
    {
        get
        {
            return "buffs/" + this.buffName;
        }
    }

    public override int type
    {
        get
        {
            return 1;
        }
    }

    /// <summary>
    /// The first flag that is true, in this order, wins. If several flags are set, only the first
    /// one decides the name, desc and icon. With no flag set, this returns an empty string.
    /// </summary>
    public string buffName
    {
        get
        {
            if (this.canAim)
            {
                return "canAim";
            }
            if (this.acceptBallFaster)
            {
                return "acceptBallFaster";
            }
            if (this.keeperLoseBall)
            {
                return "keeperLoseBall";
            }
            if (this.extraChance)
            {
                return "extraChance";
            }
            if (this.reactFaster)
            {
                return "reactFaster";
            }
            if (this.addCoinWhenWin)
            {
                return "addCoinWhenWin";
            }
            if (this.extraTeammate)
            {
                return "extraTeammate";
            }
            if (this.moveFaster)
            {
                return "moveFaster";
            }
            if (this.avoidBall)
            {
                return "avoidBall";
            }
            if (this.teamBoost)
            {
                return "teamBoost";
            }
            if (this.power)
            {
                return "power";
            }
            if (this.dribble)
            {
                return "dribble";
            }
            if (this.drop)
            {
                return "drop";
            }
            if (this.volly)
            {
                return "volly";
            }
            return (!this.spin) ? string.Empty : "spin";
        }
    }

    public override ItemVO clone()
    {
        // Every flag must be copied here; a new flag that is left out would reset to false on the
        // copy.
        return new ShoesVO
        {
            id = this.id,
            coin = this.coin,
            totalRounds = this.totalRounds,
            power = this.power,
            dribble = this.dribble,
            drop = this.drop,
            volly = this.volly,
            spin = this.spin,
            canAim = this.canAim,
            acceptBallFaster = this.acceptBallFaster,
            keeperLoseBall = this.keeperLoseBall,
            extraChance = this.extraChance,
            reactFaster = this.reactFaster,
            addCoinWhenWin = this.addCoinWhenWin,
            extraTeammate = this.extraTeammate,
            moveFaster = this.moveFaster,
            avoidBall = this.avoidBall,
            teamBoost = this.teamBoost
        };
    }

    public bool power;

    public bool dribble;

    public bool spin;

    public bool drop;

    public bool volly;

    public bool canAim;

    public bool acceptBallFaster;

    public bool keeperLoseBall;

    public bool extraChance;

    public bool reactFaster;

    public bool addCoinWhenWin;

    public bool extraTeammate;

    public bool moveFaster;

    public bool avoidBall;

    public bool teamBoost;
}
