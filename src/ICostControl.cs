namespace RenveLix
{
    // A device page whose bill of materials follows the downloaded costs.
    internal interface ICostControl
    {
        void RefreshCosts();
    }
}
