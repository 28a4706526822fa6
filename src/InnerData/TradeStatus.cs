namespace CyriVio.InnerData
{
   /// <summary>
   ///  交易状态
   /// </summary>
    public enum TradeStatus
    {
        TS_FAILED = 0,//失败
        TS_SUCCESS =1,//成功
        /// <summary>
        /// Payment outcome is undecided; the caller must query its status again.
        /// </summary>
        TS_NEEDQUERY=2, //待查询
        TS_UNKNOWN = 3  //未知，前端不用处理
    }

}
