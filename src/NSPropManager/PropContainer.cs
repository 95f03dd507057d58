/*
 * Tracks a player's prop counts by use type. Stage-start, click-use and stage-fail counts live in
 * IPropNumEncrypt stores, drop-box counts in a plain dictionary, and one pending random prop index
 * is persisted through PlayerData. OnBuyProp adds to the store that matches a UseType, and
 * GetPropNum reads from it. The Ignite methods spend props when a stage starts, when it fails or
 * when a prop is clicked. LoadPlaerprefs must run before the drop-box paths, because it is what
 * creates the drop-box dictionary.
 */
using System.Collections.Generic;

namespace NSPropManager
{
    //------------------------------------------------------------
    class PropContainerFactory
	{
        /// <summary>
        /// Hands out the concrete PropContainer behind the IPropContainer interface.
        /// </summary>
        internal static IPropContainer Create()
		{
            return new PropContainer();
        }
	}

    class PropContainer : IPropContainer
    {
        /// <summary>
        /// Drop-box counts keyed by prop index. This stays null until LoadPlaerprefs runs, and
        /// every call replaces it with an empty dictionary.
        /// </summary>
        public Dictionary<int, int> dictDropBoxes;
        
        #region 道具更改 response
        private IPropNumEncrypt stageStartProps = Factory.Create("StageStartProps");  // 关卡开始前, 激活的道具
        private IPropNumEncrypt clickUseProps = Factory.Create("StageClickUseProps");   //! 关卡中, 可以触发使用的道具.可以暂存

        private IPropNumEncrypt stageFailProps = Factory.Create("StageFailProps");   //! 输了 这一关后, 激活道具

        private RandomProp    randomProp      = new RandomProp();
        public IPropNumEncrypt stageStart{ get{ return stageStartProps; } }
        public IPropNumEncrypt clickUse { get { return clickUseProps; } }
        public IPropNumEncrypt stageFail { get { return stageFailProps; } }
        /// <summary>
        /// Reloads the three stores and the random index, then starts the drop-box counts afresh.
        /// </summary>
        public void LoadPlaerprefs()
        {
            stageStartProps.ReadAndParse();
            clickUseProps.ReadAndParse();
            stageFailProps.ReadAndParse();
            randomProp.Init();
            dictDropBoxes = new Dictionary<int, int>();
        }
        #endregion

        //! 对道具添加接口做封装和接口规限: 当前只能增加
        public bool OnBuyProp(UseType propUseType, int iPropIndex, int count)
        {
            switch (propUseType)
            {
                case UseType.StartUse:
                    stageStartProps.AddValue(iPropIndex, count);
                    break;
                case UseType.ClickUse:
                    clickUseProps.AddValue(iPropIndex, count);
                    break;
                case UseType.EndUse:
                    stageFailProps.AddValue(iPropIndex, count);
                    break;
                // Adds to an existing drop-box count or creates one; buying 2 and then 3 of the
                // same index leaves 5.
                case UseType.DropBox:
                    {
                        if (dictDropBoxes.ContainsKey(iPropIndex))
                        {
                            dictDropBoxes[iPropIndex] += count;
                        }
                        else
                        {
                            dictDropBoxes[iPropIndex] = count;
                        }
                    }
                    break;
                // Accepted and reported as success, but no count is stored anywhere.
                case UseType.PromptlyUse:
                    break;
                // Only a UseType outside the handled cases returns false.
                default:
                    return false;
            }

            return true;
        }

        //! 对应的道具容器去取到具体的数量
        public int  GetPropNum(UseType propUseType, int iPropIndex)
		{
            var iPropNum = 0;
            switch (propUseType)
            {
                case UseType.StartUse:
                    iPropNum = stageStartProps[iPropIndex];
                    break;
                case UseType.ClickUse:
                    iPropNum = clickUseProps[iPropIndex];
                    break;
                case UseType.EndUse:
                    iPropNum = stageFailProps[iPropIndex];
                    break;
                case UseType.PromptlyUse:
                    break;
                case UseType.DropBox:
                    // A drop-box index never bought reads as 0, not as an error.
                    if (dictDropBoxes.ContainsKey(iPropIndex))
                    {
                        iPropNum = dictDropBoxes[iPropIndex];
                    }
                    break;
                default:
                    // Unknown types are logged and still return 0.
                    Debugger.LogError(string.Format("can not get num for prop index : {0}. propUseType : {1} ", iPropIndex, propUseType));
                    break;
            }
            return iPropNum;
        }

        /// <summary>
        /// Spends one of every start prop whose count is positive and returns their indexes. A
        /// pending random prop is appended and then cleared.
        /// </summary>
        public List<int> IgniteStageStartProps()
        {
            List<int> used = new List<int>();
            foreach (var item in stageStart)
			{
                if (item.Value > 0)
                    used.Add(item.Key);
            }

            // Decrements in a separate loop, so the counts are not changed while stageStart is
            // being enumerated.
            foreach (var item in used)
            {
                --stageStart[item];
            }

            // Setting -1 through the property also writes -1 to PlayerData, so the random prop is
            // not granted again after a reload.
            if (randomPropIndex != -1)
            {
                used.Add(randomPropIndex);
                randomPropIndex = -1;
            }
            return used;
        }

        /// <summary>
        /// Same two-pass spend as the start props, but with no random prop.
        /// </summary>
        public List<int> IgniteStageFailedProps()
        {
            List<int> failed = new List<int>();
            foreach (var item in stageFail)
            {
                if (item.Value > 0)
                    failed.Add(item.Key);
            }

            foreach (var item in failed)
            {
                --stageFail[item];
            }

            return failed;
        }

        /// <summary>
        /// Deducts only when enough are held: holding 3 and asking for 2 leaves 1 and returns true,
        /// while asking for 4 changes nothing and returns false.
        /// </summary>
        public bool IgniteClickUseProp(int iPropIndex, int num)
        {
            var used = false;
            int existCount = clickUse[iPropIndex];
            
            if (existCount >= num)
            {
                used = true;
                clickUse.AddValue(iPropIndex, -num);
            }

            return used;
        }

        public int  randomPropIndex
        {
            get { return randomProp.randomPropIndex; }
            set { randomProp.randomPropIndex = value; }
        }
    }

    /// <summary>
    /// Holds the pending random prop index, where -1 means none, and mirrors it in PlayerData.
    /// </summary>
    class RandomProp
	{
        int __randomPropIndex = -1;
        static readonly string Key_RandomProp = "key_randomPropIndex";

        public int randomPropIndex
		{
            get { return __randomPropIndex; }
            set
			{
                // Writes to PlayerData only when the value actually changes.
                if(value != __randomPropIndex)
				{
                    __randomPropIndex = value; 
                    PlayerData.SetInt(Key_RandomProp, __randomPropIndex);
				}
            }
		}

        public void Init()
		{
            // A stored 0, which is also the default when the key is absent, is read as -1, meaning
            // none.
            var conf = PlayerData.GetInt(Key_RandomProp, 0);
            if (conf == 0)
                conf = -1;
            __randomPropIndex = conf;
        }
    }
}
