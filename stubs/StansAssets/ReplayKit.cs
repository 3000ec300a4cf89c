// Stand-in for Stan's Assets iOS Native ReplayKit (screen recording): not available here, so no recording starts or
// stops and these events are never raised.
using System;
using SA.Common.Models;

public static class ISN_ReplayKit
{
    public static event Action<Result> ActionRecordStarted;
    public static event Action<Result> ActionRecordStoped;
}
