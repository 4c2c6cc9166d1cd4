using System.Data;

namespace FT.GenericBL
{
    /// <summary>
    /// Result of a business call: whether it succeeded and the data it read.
    /// </summary>
    public class GenericResponse
    {
        #region Properties

        public bool ResponseStatus { get; set; }

        public DataSet ResponseDataset { get; set; }

        #endregion
    }
}
