/*
 * Represents a random pack holding pairs of real pack ID and weight. When asked, it draws one real
 * PackItem from its channel by weight, counting only the packs that the checker accepts. It always
 * reports itself as repeatable.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using NSGiftSystem;



    public class PackRandom : IPackItem
    {
        public List<Int_Int> mRealPacks;

        private PackChannel mParent;

        public PackRandom(PackChannel parent)
        {
            mParent = parent;
        }

        public bool Visit(IPackChacker checker)
        {
            return checker.Visit(this);
        }

        public int id
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public bool repeat
        {
            get { return true; }
        }

        public PackItem GetRealPack(int realPackID)
        {
            return mParent.GetPackItem(realPackID);
        }

        public PackItem GetRealPack(NSGiftSystem.PackChecker checker)
        {
            // Builds running totals over accepted packs only. With weights 10, 30 and 60 and the
            // second pack rejected, arr holds totals of 10 and 70, and Range(0, 70) yields 0 to
            // 69. Draws below 10 pick the first pack, and 10 to 69 pick the third.
            List<Tuple<PackItem, int>> arr = new List<Tuple<PackItem, int>>();
            int sum=0;
            for (int i = 0; i < mRealPacks.Count;i ++ )
            {
                PackItem packItem = mParent.GetPackItem(mRealPacks[i].i1);
                if (checker.CheckNormal(packItem) == 0)
                {
                    sum += mRealPacks[i].i2;
                    arr.Add(Tuple.Create(packItem, sum));
                }
            }

            if (arr.Count == 0)
            {
                // If no pack is accepted, the result is null. If every accepted weight is 0, no
                // running total exceeds the draw, so the result is also null.
                return null;
            }
            int total = arr[arr.Count-1].mVal2;
            int rand = UnityEngine.Random.Range(0, total);
            PackItem rp=null;
            for (int i = 0;i<arr.Count;i++)
            {
                if (rand < arr[i].mVal2)
                {
                    rp = arr[i].mVal1;
                    break;
                }
            }
            return rp;
        }
    }
