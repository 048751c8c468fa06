/*
 * Billing store kinds, with none as the zero default before seven stores.
 */
using UnityEngine;

public enum BillingStore {
    none, googleplay, appstore, tstore, olleh, qihoo360, uplus, cayenne
}
