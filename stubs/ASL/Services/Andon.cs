// Stand-in for the ASL service SDK: the andon signal and the client that sends it.
using System;
using System.Collections.Generic;
using ASL.Client;

namespace ASL.Services.Services.Andon
{
    /// <summary>An andon signal of a user on a place; KeepRunning false asks to stop the place.</summary>
    public class AndonDTO
    {
        public int ProdPlace_Id { get; set; }
        public int User_Id { get; set; }
        public string Text { get; set; }
        public DateTime Time { get; set; }
        public bool KeepRunning { get; set; }
    }

    /// <summary>Posts the andon record; the service answers the stored record.</summary>
    public class AndonClient : ASLClientBase<List<AndonDTO>>
    {
        private readonly AndonDTO andon;

        public AndonClient(string baseUrl, DateTime time, bool keepRunning, int prodPlaceId, int userId, string text) : base(baseUrl)
        {
            andon = new AndonDTO { ProdPlace_Id = prodPlaceId, User_Id = userId, Text = text, Time = time, KeepRunning = keepRunning };
        }

        protected override object Body() => andon;
    }
}
