/*
 * A random check whose chance grows after each miss and falls back on a hit. Check rolls the
 * current chance through CMath.CanRatioBingo with the chosen EPrecentType. A hit resets the chance
 * to the source chance. A miss adds either the source chance or a positive AddChance, so source 10
 * rises 10, 20, 30 until a hit.
 */
namespace DrareRo
{
    public class CFakeRand
    {
        private int _SourceChance;
        private int _NowChance;
        private EPrecentType _RandType = EPrecentType.PRECENT_100;

        public CFakeRand(int chance, EPrecentType randtype = EPrecentType.PRECENT_100)
        {
            _RandType = randtype;
            _SourceChance = chance;
            _NowChance = chance;
        }

        /// <summary>
        /// Setting this changes the reset value and the default miss increment, not the chance
        /// currently in play.
        /// </summary>
        public int SourceChance
        {
            get { return _SourceChance; }
            set { _SourceChance = value; }
        }

        /// <summary>
        /// 检测是否命中，这个API处理了累加参数的调用，比外部调用处理累加参数更方便。
        /// </summary>
        /// <param name="AddChance">默认参数为-1，累加会把现在的几率累加为原始几率继续下次尝试。但是，若传入了AddChance(大于0)，将会尝试把几率加上传入值来检测。</param>
        /// <returns></returns>
        public bool Check(int AddChance = -1)
        {
            var ifBingo = CMath.CanRatioBingo(_NowChance, _RandType);

            if (ifBingo)
            {
                _NowChance = _SourceChance;
                return true;
            }
            else
            {
                _NowChance += AddChance < 0 ? _SourceChance : AddChance;
                return false;
            }
        }
    }
}
