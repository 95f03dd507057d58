/*
 * Keeps one int as three numbers, the value XORed with two random keys, and recovers RealValue by
 * XORing all three. Create and a changed RealValue draw fresh keys from the Random passed in;
 * Parse rebuilds an item from three separated numbers in the order ToString writes them.
 */
using System;

namespace NSIntValueEncrypt
{
    /// <summary>
    /// IntEncryptItem
    /// 基础项.
    /// </summary>
    class IntEncryptItem
    {
        private System.Random rand;
        protected IntEncryptItem (Random rand)
        {
            this.rand = rand;
        }

        /// <summary>
        /// Shared item that Parse returns for empty text or a count other than three parts.
        /// </summary>
        public static IntEncryptItem Null = new IntEncryptItem(new Random(1));
        public static IntEncryptItem Create (Random rand,int realValue)
        {
            IntEncryptItem encryptItem = new IntEncryptItem(rand);
            encryptItem.encrypt(realValue);
            return encryptItem;
        }

        public static IntEncryptItem Parse (Random rand,string encryptCode)//将解码放在外部
        {
            IntEncryptItem item = Null;
            if (string.IsNullOrEmpty(encryptCode))
                return item;
            string[] list = encryptCode.Split(Const.stringSplitSymble1);
            if (list.Length != 3)
                return item;

            item = new IntEncryptItem(rand);
            // int.Parse throws if any part is not a whole number.
            item.encryptValue = int.Parse(list[0]);
            item.encryptKey1 = int.Parse(list[1]);
            item.encryptKey2 = int.Parse(list[2]);
            return item;
        }

        private int encryptValue;
        private int encryptKey1;
        private int encryptKey2;
        public int RealValue
        {
            set
            {
                // Writing the same value keeps the current keys; a different value gets fresh
                // ones.
                if (value != this.RealValue)
                {
                    encrypt(value);
                }
            }
            get
            {
                // Example: value 5 with keys 12 and 3 is stored as 5^12^3 = 10, and 10^12^3 gives
                // back 5.
                return encryptValue ^ encryptKey1 ^ encryptKey2;
            }
        }
        void encrypt (int realValue)//加密方法
        {
            int key1 = rand.Next();
            int key2 = rand.Next();

            encryptKey1 = key1;
            encryptKey2 = key2;
            encryptValue = realValue ^ key1 ^ key2;
        }


        /// <summary>
        /// Declared without override, so it hides object.ToString and is reached only through an
        /// IntEncryptItem-typed reference.
        /// </summary>
        public string ToString ()
        {
            return string.Format ("{0},{1},{2}", encryptValue, encryptKey1, encryptKey2);
        }
    }
}
