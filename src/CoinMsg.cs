// The coin message field UILotteryDetailsPage keeps (never filled).
public class CoinMsg
{
}
