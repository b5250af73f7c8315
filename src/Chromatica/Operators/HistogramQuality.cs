/*
 * Three serializable histogram quality levels, each with an explicit integer value.
 */
using System;

namespace Chromatica.Operators {

    #region Enumeration

    [Serializable]
    public enum HistogramQuality {
        Low = 140, Medium = 220, High = 400
    }

    #endregion

} // namespace Chromatica.Operators
