namespace dorneRen.Detector.Util
{
    /// <summary>
    /// 해킹 이벤트 옵저버: mHackEvent.attachObserver로 등록하면 notify가 호출함.
    /// </summary>
    public interface IHackEvent
    {
        void onAttackHacking(esHashtable data);
    }
}
