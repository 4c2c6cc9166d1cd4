-- Schema and seed data of the MF database read by the Market Watch (PostgreSQL).
-- Loaded afresh by start.sh: every table is dropped and made again.
SET client_min_messages = warning;
DROP TABLE IF EXISTS MFUserProfileDetails, MFUserProfile, MFTemplateColumns, MFSchemeMaster,
    MFMWColumns, MFExchangeMaster, ColorCodeMW CASCADE;

CREATE TABLE MFExchangeMaster (
    nExchangeId int PRIMARY KEY,
    sExchangeName varchar(50) NOT NULL,
    IsExchangeMode char(1) NOT NULL
);

CREATE TABLE ColorCodeMW (
    sColorDescription varchar(50) PRIMARY KEY,
    sColorHexCode varchar(7) NOT NULL
);

CREATE TABLE MFMWColumns (
    nColId int PRIMARY KEY,
    sDisplayName varchar(50) NOT NULL,
    sToolTipText varchar(100) NOT NULL
);

CREATE TABLE MFTemplateColumns (
    nTemplateId int NOT NULL,
    nColId int NOT NULL REFERENCES MFMWColumns,
    nSeqNo int NOT NULL,
    PRIMARY KEY (nTemplateId, nColId)
);

-- Columns named as the ColMap names that they fill.
CREATE TABLE MFSchemeMaster (
    SchemeCode int PRIMARY KEY,
    SchCode varchar(20) NOT NULL,
    SchName varchar(100) NOT NULL,
    SchInvCode varchar(20) NOT NULL,
    AMCName varchar(100) NOT NULL,
    AMCSchCode varchar(20) NOT NULL,
    OptionCode varchar(5) NOT NULL,
    Plan varchar(20) NOT NULL,
    Option varchar(30) NOT NULL,
    ISIN varchar(12) NOT NULL,
    HdnExchCode int NOT NULL REFERENCES MFExchangeMaster,
    Code_Description varchar(50) NOT NULL REFERENCES ColorCodeMW,
    MinPurchaseamt numeric(14, 2) NOT NULL,
    MaxPurchaseamt numeric(14, 2) NOT NULL,
    MinRedeemqty numeric(14, 3) NOT NULL,
    MaxRedeemqty numeric(14, 3) NOT NULL,
    SubPurAmt numeric(14, 2) NOT NULL,
    SchMinInit numeric(14, 2) NOT NULL,
    SchMinAdd numeric(14, 2) NOT NULL,
    CutoffTime varchar(5) NOT NULL,
    Rating varchar(10) NOT NULL,
    IsPurchase smallint NOT NULL,
    IsRedeem smallint NOT NULL,
    IsSIP smallint NOT NULL,
    IsSWP smallint NOT NULL,
    IsSTP smallint NOT NULL,
    IsSWITCH smallint NOT NULL,
    IsTransferIn smallint NOT NULL,
    nNAV numeric(12, 4) NOT NULL,
    nPrevNAV numeric(12, 4) NOT NULL,
    dNAVDate date NOT NULL
);

-- nWAUserId is null for system profiles, which every user may open.
CREATE TABLE MFUserProfile (
    nProfileId serial PRIMARY KEY,
    nWAUserId int,
    sProfileName varchar(50) NOT NULL,
    nTemplateId int NOT NULL,
    isDefault char(1) NOT NULL,
    IsSystemProfile char(1) NOT NULL
);

CREATE TABLE MFUserProfileDetails (
    nProfileId int NOT NULL REFERENCES MFUserProfile,
    nSchemeCode int NOT NULL REFERENCES MFSchemeMaster,
    nSeqNo int NOT NULL,
    PRIMARY KEY (nProfileId, nSchemeCode)
);

INSERT INTO MFExchangeMaster VALUES (1, 'RTA', 'N'), (2, 'BSE StAR MF', 'Y'), (3, 'NSE MFSS', 'Y');

INSERT INTO ColorCodeMW VALUES ('Low', '#5CB85C'), ('Low to Moderate', '#A3D977'), ('Moderate', '#FFD54F'),
    ('Moderately High', '#FFB74D'), ('High', '#FF8A65'), ('Very High', '#E57373');

INSERT INTO MFMWColumns VALUES
    (1, 'Remove', ''), (2, 'Transact', ''), (3, 'Scheme Name', ''), (4, 'AMC', ''), (5, 'Plan', ''),
    (6, 'Option', ''), (7, 'NAV', ''), (8, 'NAV Date', ''), (9, 'Riskometer', ''), (10, 'Exchange', ''),
    (11, 'ISIN', ''), (12, 'Scheme Code', ''), (13, 'Min Purchase', 'Minimum purchase amount'),
    (14, 'Max Purchase', 'Maximum purchase amount'), (15, 'Min Redeem Qty', 'Minimum redemption quantity'),
    (16, 'Max Redeem Qty', 'Maximum redemption quantity'), (17, 'Add. Purchase', 'Minimum additional purchase amount'),
    (18, 'SIP Min Initial', ''), (19, 'SIP Min Additional', ''), (20, 'Cut-off Time', ''), (21, 'Rating', ''),
    (22, 'Scheme Id', ''), (23, 'AMC Code', ''), (24, 'AMC Scheme Code', ''), (25, 'Option Code', ''),
    (26, 'Exchange Code', ''), (27, 'Purchase', ''), (28, 'Redeem', ''), (29, 'SIP', ''), (30, 'SWP', ''),
    (31, 'STP', ''), (32, 'Switch', ''), (33, 'Transfer In', '');

-- Template 1 shows every column; template 2 (system profiles) a short list. Both hold the hidden ones.
INSERT INTO MFTemplateColumns SELECT 1, n, n FROM generate_series(1, 33) n;
INSERT INTO MFTemplateColumns SELECT 2, n, n FROM unnest(ARRAY[1, 2, 3, 4, 7, 8, 9, 20]) n;
INSERT INTO MFTemplateColumns SELECT 2, n, n FROM generate_series(22, 33) n;

INSERT INTO MFSchemeMaster VALUES
    (101, 'HDFCTOP', 'HDFC Top 100 Fund', 'HDFC', 'HDFC Mutual Fund', 'HT100G', 'G', 'Regular', 'Growth', 'INF179K01BB8', 1, 'Very High',
        100, 1000000, 1, 100000, 1000, 5000, 1000, '15:00', '5 Star', 1, 1, 1, 1, 1, 1, 1, 1050.2500, 1040.1000, '2026-12-11'),
    (102, 'SBIBLUE', 'SBI Bluechip Fund', 'SBI', 'SBI Mutual Fund', 'SBIBCG', 'G', 'Direct', 'Growth', 'INF200K01QX4', 2, 'Moderately High',
        500, 500000, 1, 50000, 1000, 500, 500, '15:00', '4 Star', 1, 1, 1, 0, 0, 1, 0, 88.4100, 89.0200, '2026-12-11'),
    (103, 'ICICILIQ', 'ICICI Prudential Liquid Fund', 'ICICI', 'ICICI Prudential Mutual Fund', 'IPLQDG', 'G', 'Regular', 'Growth', 'INF109K01VQ1', 3, 'Low to Moderate',
        1000, 9999999, 0.001, 999999, 1, 1000, 1000, '13:30', '3 Star', 1, 1, 1, 1, 1, 1, 1, 352.7700, 352.7700, '2026-12-11'),
    (104, 'AXISLT', 'Axis Long Term Equity Fund', 'AXIS', 'Axis Mutual Fund', 'AXLTG', 'G', 'Regular', 'Growth', 'INF846K01131', 2, 'Very High',
        500, 150000, 1, 10000, 500, 500, 500, '15:00', '4 Star', 0, 1, 1, 0, 0, 0, 1, 92.1800, 91.5500, '2026-12-11'),
    (105, 'KOTAKGILT', 'Kotak Gilt Fund', 'KOTAK', 'Kotak Mahindra Mutual Fund', 'KGIDP', 'IDCW', 'Regular', 'IDCW Payout', 'INF174K01FL6', 1, 'Moderate',
        5000, 2000000, 1, 100000, 1000, 1000, 1000, '15:00', '3 Star', 1, 0, 0, 0, 0, 0, 0, 24.0100, 24.1200, '2026-12-11'),
    (106, 'NIPSMALL', 'Nippon India Small Cap Fund', 'NIPPON', 'Nippon India Mutual Fund', 'NISCG', 'G', 'Direct', 'Growth', 'INF204K01HY3', 2, 'Very High',
        100, 200000, 1, 20000, 100, 100, 100, '15:00', '5 Star', 1, 1, 1, 1, 1, 1, 1, 178.6600, 175.3000, '2026-12-11'),
    (107, 'UTINIFTY', 'UTI Nifty 50 Index Fund', 'UTI', 'UTI Mutual Fund', 'UTNIG', 'G', 'Regular', 'Growth', 'INF789F01XA0', 3, 'High',
        500, 1000000, 1, 50000, 500, 500, 500, '15:00', '4 Star', 1, 1, 1, 1, 1, 1, 1, 160.0300, 161.1000, '2026-12-11'),
    (108, 'FTCHILD', 'Franklin India Children''s Gift Fund', 'FT', 'Franklin Templeton Mutual Fund', 'FTCGG', 'G', 'Regular', 'Growth', 'INF090I01569', 1, 'High',
        1000, 500000, 1, 10000, 1000, 1000, 1000, '15:00', '3 Star', 1, 1, 1, 0, 0, 0, 1, 61.4200, 60.9000, '2026-12-11');

INSERT INTO MFUserProfile (nWAUserId, sProfileName, nTemplateId, isDefault, IsSystemProfile) VALUES
    (1, 'My Equity', 1, 'Y', 'N'), (1, 'Tax Savers', 1, 'N', 'N'), (1, 'Debt', 1, 'N', 'N'),
    (2, 'Watch List', 1, 'Y', 'N'), (2, 'Index', 1, 'N', 'N'),
    (3, 'Growth', 1, 'Y', 'N'), (3, 'Income', 1, 'N', 'N'),
    (NULL, 'Top Picks', 2, 'N', 'Y'),
    (4, 'Core', 1, 'Y', 'N'), (4, 'Satellite', 1, 'N', 'N');

INSERT INTO MFUserProfileDetails VALUES
    (1, 101, 1), (1, 102, 2), (1, 103, 3), (1, 104, 4),
    (2, 104, 1), (2, 105, 2),
    (3, 105, 1), (3, 107, 2),
    (4, 101, 1), (4, 105, 2), (4, 106, 3),
    (5, 107, 1), (5, 108, 2),
    (6, 102, 1), (6, 106, 2),
    (7, 103, 1), (7, 105, 2),
    (8, 101, 1), (8, 102, 2), (8, 106, 3), (8, 108, 4),
    (9, 101, 1), (10, 107, 1);
