/*
 * Draws random reel-symbol sequences from a shared System.Random and a shared pool of consecutive
 * ints. InitRandom or ResetRandom must run first, because every draw method uses rand. GetNumberA
 * and GetNumberB pick a symbol from per-index probabilities loaded through LocManager, and they
 * refill the pool with 0..7 as a side effect. GetFinalNum and GetRandomNum index that pool without
 * refilling it, while GetRandomResult and GetRandomResultC refill it with 0..5 themselves. Every
 * list-returning method hands back the same static resultList, which the next call clears, so
 * callers that keep a result must copy it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FenbeNex;
using System.Linq;

public static class SlotRandomHelper
{
    /// <summary>
    /// Size of the pool that GetNumberA/B fill, and the exclusive upper bound for slot picks in
    /// GetFinalNum and GetRandomNum.
    /// </summary>
    private static readonly int RandNumA = 8;
    /// <summary>
    /// Pool size and pick range for GetRandomResult/GetRandomResultC, and also the offset
    /// GetNumberA/B add to the chosen symbol.
    /// </summary>
    private static readonly int RandNumB = 6;
    /// <summary>
    /// Null until InitRandom or ResetRandom runs, so a draw before that throws
    /// NullReferenceException.
    /// </summary>
    private static System.Random rand;
    private static List<int> resultList = new List<int>();
    private static List<int> pool = new List<int>();

    /// <summary>
    /// Builds a sequence of runs. Each run picks a pool slot in 0..RandNumA-1 that differs from the
    /// previous run's slot, then appends that value one, two or three times. With the defaults,
    /// roughly 3 % of rolls give a run of three, 12 % a run of two and 85 % a single value. Copies
    /// are appended after the Count check, so the list can end up to two entries longer than
    /// _itemNum. _itemNum &lt;= 0 returns an empty list. The pool must hold at least RandNumA
    /// entries.
    /// </summary>
    public static List<int> GetFinalNum(int _itemNum,float first =0.03f,float second = 0.12f,float third = 0.85f)
    {
        int lastItemNum = -1;
        resultList.Clear();
        int one = 0;
        int two = 0;
        int three = 0;
        while (resultList.Count < _itemNum)
        {
            int tempNum = rand.Next(0, RandNumA);
            // Redrawing on a repeat keeps two neighbouring runs from sharing a slot, so a run is
            // never silently lengthened by the next pick.
            if (lastItemNum == tempNum)
            {
                continue;
            }

            lastItemNum = tempNum;
            resultList.Add(pool[lastItemNum]);
            // A roll is retried only when it lands at or past f3, which can happen only if the
            // three fractions sum to less than 1; if all 100 tries miss, the run stays a single
            // entry.
            for (int i = 0; i < 100; ++i)
            {
                int index = rand.Next(0, 100);
                // These are cumulative band edges in percent; for example, first 0.1, second 0.2
                // and third 0.7 give edges of 10, 30 and 100.
                float f1 = first * 100;
                float f2 = (first + second) * 100;
                float f3 = (first + second + third) * 100;
                if (0 <= index && index < f1)
                {
                    resultList.Add(pool[lastItemNum]);
                    resultList.Add(pool[lastItemNum]);
                    three++;
                    break;
                }
                
                if (f1 <= index && index < f2)
                {
                    resultList.Add(pool[lastItemNum]);
                    two++;
                    break;
                }

                if (f2 <= index && index < f3)
                {
                    one++;
                    break;
                }

               
            }

            
        }
        
        return resultList;
        
    }

    /// <summary>
    /// Seeds rand from the first four bytes of a freshly generated GUID.
    /// </summary>
    public static void InitRandom()
    {
        var guidBytes = Guid.NewGuid().ToByteArray();
        var ticksAsInt = BitConverter.ToInt32(guidBytes, 0);
        rand = new System.Random(ticksAsInt);
    }
    
    /// <summary>
    /// Uses the same run-building rules, defaults and output behaviour as GetFinalNum.
    /// </summary>
    public static List<int> GetRandomNum(int _itemNum,float first = 0.03f,float second =0.12f,float third = 0.85f)
    {
        int lastItemNum = -1;
        resultList.Clear();
        int one = 0;
        int two = 0;
        int three = 0;
        while (resultList.Count < _itemNum)
        {
            int tempNum = rand.Next(0, RandNumA);
            if (lastItemNum == tempNum)
            {
                continue;
            }

            lastItemNum = tempNum;
            resultList.Add(pool[lastItemNum]);
            for (int i = 0; i < 100; ++i)
            {
                int index = rand.Next(0, 100);
                float f1 = first * 100;
                float f2 = (first + second) * 100;
                float f3 = (first + second + third) * 100;
                if (0 <= index && index < f1)
                {
                    resultList.Add(pool[lastItemNum]);
                    resultList.Add(pool[lastItemNum]);
                    three++;
                    break;
                }
                
                if (f1 <= index && index < f2)
                {
                    resultList.Add(pool[lastItemNum]);
                    two++;
                    break;
                }

                if (f2 <= index && index < f3)
                {
                    one++;
                    break;
                }

               
            }

            
        }
        
        return resultList;
        
    }

    /// <summary>
    /// Chooses one of three symbols for reel _index by cumulative probability and returns it plus
    /// RandNumB. For example, probabilities 0.2, 0.3 and 0.5 give edges 20, 50 and 100; a roll of
    /// 35 selects mFakeSymbol1, so if that is 1 the result is 7. If all 100 rolls miss because the
    /// probabilities sum below 1, finalIndex stays -1 and the method returns 5.
    /// </summary>
    public static int GetNumberA(int _index)
    {
        // Rebuilds the pool as 0..7 for later GetFinalNum/GetRandomNum calls; the selection below
        // does not read it.
        FillPool(RandNumA);
        int finalIndex = -1;
        NostrumGems_ReelProbabilityItem item = LocManager.GetInstance().GetNostrumGemsReelProbability(_index);
        for (int i = 0; i < 100; ++i)
        {
            int index = rand.Next(0, 100);
            float f1 = item.mProbability0*100;
            float f2 = (item.mProbability0 + item.mProbability1)*100;
            float f3 = (item.mProbability0 + item.mProbability1 + item.mProbability2)*100;
            if (0 <= index && index < f1)
            { 
                finalIndex = item.mFakeSymbol0;
                break; 
            }

            if (f1 <= index && index < f2)
            { 
                finalIndex = item.mFakeSymbol1;
                break; 
            }

            if (f2 <= index && index < f3)
            { 
                finalIndex = item.mFakeSymbol2;
                break; 
            }

            finalIndex = -1;
        }

        return finalIndex+RandNumB;
    }

    /// <summary>
    /// Uses the same selection, pool refill and return rule as GetNumberA.
    /// </summary>
    public static int GetNumberB(int _index)
    {
        FillPool(RandNumA);
        int finalIndex = -1;
        NostrumGems_ReelProbabilityItem item = LocManager.GetInstance().GetNostrumGemsReelProbability(_index);
        for (int i = 0; i < 100; ++i)
        {
            int index = rand.Next(0, 100);
            float f1 = item.mProbability0*100;
            float f2 = (item.mProbability0 + item.mProbability1)*100;
            float f3 = (item.mProbability0 + item.mProbability1 + item.mProbability2)*100;
            if (0 <= index && index < f1)
            { 
                finalIndex = item.mFakeSymbol0;
                break; 
            }

            if (f1 <= index && index < f2)
            { 
                finalIndex = item.mFakeSymbol1;
                break; 
            }

            if (f2 <= index && index < f3)
            { 
                finalIndex = item.mFakeSymbol2;
                break; 
            }

            finalIndex = -1;
        }

        return finalIndex+RandNumB;
    }
    /// <summary>
    /// Seeds the same way as InitRandom, replacing the generator and discarding its current
    /// sequence.
    /// </summary>
    public static void ResetRandom()
    {
        var guidBytes = Guid.NewGuid().ToByteArray();
        var ticksAsInt = BitConverter.ToInt32(guidBytes, 0);
        rand = new System.Random(ticksAsInt);
    }

    /// <summary>
    /// Returns exactly _num values from 0..RandNumB-1, with no two neighbours equal; for example,
    /// 3, 5, 3 can occur but 3, 3 cannot. _num &lt;= 0 returns an empty list.
    /// </summary>
    public static List<int> GetRandomResult(int _num)
    {
        int lastItemNum = -1;
        FillPool(RandNumB);
        resultList.Clear();
        while (resultList.Count < _num)
        {
            int tempNum = rand.Next(0, RandNumB);
            if (lastItemNum == tempNum)
            {
                continue;
            }

            lastItemNum = tempNum;
            resultList.Add(pool[lastItemNum]);
        }

        return resultList;
    }

    /// <summary>
    /// Replaces the pool contents with 0..a-1. If a &lt;= 0 the pool is left empty, and any later
    /// pool index throws.
    /// </summary>
    public static void ResetPool(int a)
    {
        pool.Clear();
        if (pool.Count <= 0)
        {
            for (int i = 0; i < a; i++)
            {
                pool.Add(i);
            }
        }
    }
    /// <summary>
    /// Behaves identically to GetRandomResult.
    /// </summary>
    public static List<int> GetRandomResultC(int _num)
    {
        int lastItemNum = -1;
        FillPool(RandNumB);
        resultList.Clear();
        while (resultList.Count < _num)
        {
            int tempNum = rand.Next(0, RandNumB);
            if (lastItemNum == tempNum)
            {
                continue;
            }

            lastItemNum = tempNum;
            resultList.Add(pool[lastItemNum]);
        }

        return resultList;
    }

    /// <summary>
    /// Does the same as ResetPool; it is the variant every draw method calls.
    /// </summary>
    public static void FillPool(int a)
    {
        pool.Clear();
        if (pool.Count <= 0)
        {
            for (int i = 0; i < a; i++)
            {
                pool.Add(i);
            }
        }
    }
}
