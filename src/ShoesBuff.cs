/*
 * Reports which shoe effects are active in the current league by scanning the items equipped in
 * the shoes slot. `usingShoes` fetches that list again from `CookieForLeague.currentLeagueData` on
 * every access. When there is no league data, it returns an empty list, so every flag reads false
 * and `getBuffs` returns nothing. Each bool property runs `List.Find` with its own static
 * predicate, which casts the item to `ShoesVO` and reads one flag. The property is true as soon as
 * any equipped shoe has that flag, and nothing is cached between reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShoesBuff  {
    /// <summary>
    /// Predicates are kept in static fields so each property reuses one delegate instead of
    /// allocating a new lambda on every read.
    /// </summary>
    static System.Predicate<BoughtItemVO> finder_canAim=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).canAim;
    };
      static System.Predicate<BoughtItemVO> finder_acceptBallFaster=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).acceptBallFaster;
    };

     static System.Predicate<BoughtItemVO> finder_keeperLoseBall=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).keeperLoseBall;
    };
    

     static System.Predicate<BoughtItemVO> finder_extraChance=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).extraChance;
    };

    static System.Predicate<BoughtItemVO> finder_reactFaster=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).reactFaster;
    };

    static System.Predicate<BoughtItemVO> finder_addCoinWhenWin=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).addCoinWhenWin;
    };

    static System.Predicate<BoughtItemVO> finder_extraTeammate=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).extraTeammate;
    };

    static System.Predicate<BoughtItemVO> finder_moveFaster=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).moveFaster;
    };

    static System.Predicate<BoughtItemVO> finder_avoidBall=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).avoidBall;
    };

    static System.Predicate<BoughtItemVO> finder_teamBoost=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).teamBoost;
    };
    static System.Predicate<BoughtItemVO> finder_power=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).power;
    };
    static System.Predicate<BoughtItemVO> finder_spin=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).spin;
    };
    static System.Predicate<BoughtItemVO> finder_drop=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).drop;
    };
    static System.Predicate<BoughtItemVO> finder_dribble=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).dribble;
    };
    static System.Predicate<BoughtItemVO> finder_volly=(BoughtItemVO p)=> {
        return (p.item as ShoesVO).volly;
    };
    /// <summary>
    /// Built fresh on each access, so callers reading several flags in a row fetch the equipped
    /// list once per flag.
    /// </summary>
    public static List<BoughtItemVO> usingShoes{
        get{
            LeagueStatusVO vo=CookieForLeague.currentLeagueData;
            if(vo==null){
                return new List<BoughtItemVO>();
            }
            return vo.getUsingItems(ClothType.shoes);
        }
    }
    /// <summary>
    /// Collects one `buffName` per equipped shoe, in list order. Two shoes with the same name give
    /// duplicate entries, and an empty shoes slot gives an empty list.
    /// </summary>
    public static List<string> getBuffs(){
        List<string> arr=new List<string>();
        usingShoes.ForEach((BoughtItemVO p)=>{
            
                arr.Add((p.item as ShoesVO).buffName);
                
            
        });
        return arr;
    }
    /// <summary>
    /// `Find` returns the first matching item or null. Comparing with null therefore means at least
    /// one equipped shoe has the flag, and which shoe matched is not kept.
    /// </summary>
    public static bool canAim{ get{ return usingShoes.Find(finder_canAim)!=null;}}
    public static bool acceptBallFaster{ get{ return usingShoes.Find(finder_acceptBallFaster)!=null;}}
    public static bool keeperLoseBall{ get{ return usingShoes.Find(finder_keeperLoseBall)!=null;}}
    public static bool extraChance{ get{ return usingShoes.Find(finder_extraChance)!=null;}}
    public static bool reactFaster{ get{ return usingShoes.Find(finder_reactFaster)!=null;}}
    public static bool addCoinWhenWin{ get{ return usingShoes.Find(finder_addCoinWhenWin)!=null;}}
    public static bool extraTeammate{ get{ return usingShoes.Find(finder_extraTeammate)!=null;}}
    public static bool moveFaster{ get{ return usingShoes.Find(finder_moveFaster)!=null;}}
    public static bool avoidBall{ get{ return usingShoes.Find(finder_avoidBall)!=null;}}
    public static bool teamBoost{ get{ return usingShoes.Find(finder_teamBoost)!=null;}}
    public static bool power{ get{ return usingShoes.Find(finder_power)!=null;}}
    public static bool spin{ get{ return usingShoes.Find(finder_spin)!=null;}}
    public static bool drop{ get{ return usingShoes.Find(finder_drop)!=null;}}
    public static bool dribble{ get{ return usingShoes.Find(finder_dribble)!=null;}}
    public static bool volly{ get{ return usingShoes.Find(finder_volly)!=null;}}
}
