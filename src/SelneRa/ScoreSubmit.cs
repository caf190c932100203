/*
 * Plain data holders: leaderboard entries that pair a score and rank with member details, and a
 * purchase record made from a market item.
 */
using System;
using UnityEngine;
using Facebook.Unity;

namespace SelneRa
{
    public class MemberData
    {
        public MemberData(){}

        public string picUrl {get;set;}
        public string name {get;set;}
        public string country {get;set;}
        public int goals {get;set;}
        public int levels {get;set;}
    }
    public class LBEntry
    {
        public LBEntry(){}

        public long score {get;set;}
        public int rank {get;set;}
        public MemberData member_data{get;set;}

        public string member {get;set;}
    }

    public class CGPurchaseHistoryData
    {
        public DateTime _TimeOfPurchase;
        public string _ProductId;
        public double _Price;

        public CGPurchaseHistoryData() {}

        /// <summary>
        /// Copies the item's product id and price, and stamps the record with the current time from
        /// ServerTime rather than the device clock.
        /// </summary>
        public CGPurchaseHistoryData(CGMarkeItem item) {
            _ProductId = item._ProductId;
            _TimeOfPurchase = ServerTime.pCurrentTime;
            _Price = item._Price;
        }

    }
}
