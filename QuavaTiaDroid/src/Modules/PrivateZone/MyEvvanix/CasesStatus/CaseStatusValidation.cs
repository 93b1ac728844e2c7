namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus
{
    /// <summary>
    /// Tells a closed case from an open one by its status text.
    /// </summary>
    public static class CaseStatusValidation
    {
        /// <summary>
        /// Exact, case-sensitive comparison with the closed states; any other text, null
        /// included, counts as open.
        /// </summary>
        public static bool CheckIsfinalized(string status)
        {
            switch (status)
            {
                case "Respuesta":
                case "Respondido":
                case "Resuelto":
                case "Abandono":
                case "Callback":
                case "Cancelado":
                case "Cerrado":
                    return true;
                default:
                    return false;
            }
        }
    }
}
