namespace MoodkieSecurity
{
    struct ABCDStruct
    {
        public uint A; // index =  0
        /// <summary>
        /// The index comments give byte offsets, four per uint field.
        /// </summary>
        public uint B; // index =  4
        public uint C; // index =  8
        public uint D; // index = 12
    }
}
