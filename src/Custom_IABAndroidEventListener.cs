/*
 * Connects the Android in-app billing events to the game while the component is enabled. A
 * successful purchase turns a product id such as "bundle3" into lesson index 2, records the
 * purchase through Messege and shows a confirmation. A cancelled or failed purchase clears
 * Messege.on, and only a failure shows a retry notice. Each outcome also appends a line to
 * Gui_Profile.test.
 */
using UnityEngine;
using System;

[Serializable]
public partial class Custom_IABAndroidEventListener : MonoBehaviour
{
    public virtual void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so a disabled or destroyed listener
        // receives no events.
        IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
        IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
        IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
    }
    public virtual void OnDisable()
    {
        IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
        IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
        IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
    }
    public virtual void billingSupportedEvent(bool isSupported)
    {
        Debug.Log("billingSupportedEvent: " + isSupported);
    }
    public virtual void purchaseSucceededEvent(string productId)
    {
        // Strips "bundle" and subtracts one, so "bundle1" becomes index 0; the result indexes
        // Data.local_lessons on the next lines.
        int lessonId = int.Parse(productId.Replace("bundle", string.Empty)) - 1;
        Messege.PurchaseSuccess(lessonId);
        Messege.CreateMessege(0, "You have added Lesson bundle " + Data.local_lessons[lessonId].bundleID + " succesfully.");
        Gui_Profile.test += "purchase successful: " + "\n";
    }
    public virtual void purchaseCancelledEvent(string productId)
    {
        Messege.on = false;
        Gui_Profile.test += "purchase cancelled with error: " + "\n";
    }
    public virtual void purchaseFailedEvent(string productId)
    {
        Messege.on = false;
        Messege.CreateMessege(0, "Transaction failed. Please connect to Internect and try again.");
        Gui_Profile.test += "purchase failed with error: " + "\n";
    }
}
