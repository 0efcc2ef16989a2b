using System;

namespace SEHorizonDataManager.Horizon
{
    public class GSHorizonDataBlob
    {
    }
}
