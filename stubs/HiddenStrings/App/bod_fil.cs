// Stand-in for the argument type of the hidden-string accessor Meridian590.GET_FilterParam_fil (namespace App): the one value its caller passes.
namespace App
{
    public enum bod_fil
    {
        Yes
    }
}
