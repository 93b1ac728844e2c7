#pragma warning disable 1591

namespace Common_Android
{
    public partial class Resource
    {
        
        public partial class Styleable
        {
            
            private Styleable()
            {
            }
        }
    }
}
#pragma warning restore 1591
