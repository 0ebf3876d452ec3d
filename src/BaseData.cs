namespace TaltaNia
{
    /// <summary>
    /// データのベースになるクラス
    /// </summary>
    public class BaseData
    {
        /// <summary>
        /// Common base for CarData and CrewData. It holds no state.
        /// </summary>
        public BaseData()
        { }
    }
}
