using System.Threading.Tasks;

namespace elbeNia
{
    // Platform services, implemented by each platform head and found with DependencyService.

    public interface IStripeManager
    {
        Task init(string publicKey);
        Task<string> addCustomer(CardModel card);
        Task<string> getCardToken(CardModel card);
    }

    public interface IPushRegister
    {
        void register(string email);
    }

    public interface IUtilityManager
    {
        void createFile(string toLog, string fileName);
    }

    public interface IVersionChecker
    {
        string getAppVersion();
        string getOSVersion();
        string getMake();
        string getModel();
    }

    public interface IConnectionChecker
    {
        bool checkConnection();
    }
}
