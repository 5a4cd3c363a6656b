/*
 * Holds a sender string and a receiver string as settable properties.
 */
namespace BasicDataContainer
{
    public interface IMailAccount
    {
        string Sender { get; set; }

        string Receiver { get; set; }
    }
}
