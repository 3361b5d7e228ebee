/*
 * Contract for sending a card to the server and receiving items.
 */
using UnityEngine;

public interface IOpenTresureBox
{
	void SendCardToServer();
	void GetItems(Item[] itemArr);
}
